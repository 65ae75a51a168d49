/*
 * Has no members; tests expect add and edit calls to send {}.
 */
namespace Marvin.Models.InputModels
{
    public class OrganizationInputModel
    {
    }
}

/*
 * Has no members; tests expect the content add and edit calls to send {}.
 */
namespace Marvin.Models.InputModels
{
    public class ContentInputModel
    {
    }
}

/*
 * A memberless input class; tests expect the user link call to post {}.
 */
namespace Marvin.Models.InputModels
{
    public class OrganizationUserInputModel
    {
    }
}

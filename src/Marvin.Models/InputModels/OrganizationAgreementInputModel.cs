/*
 * Has no members; tests expect the agreement link call to post {}.
 */
namespace Marvin.Models.InputModels
{
    public class OrganizationAgreementInputModel
    {
    }
}

/*
 * Declares a class with no fields or properties; instances hold nothing.
 */
namespace Marvin.Models.Dtos
{
    public class OrganizationAgreementDto
    {
    }
}

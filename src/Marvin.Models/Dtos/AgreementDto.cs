/*
 * Declares a class with no members, so instances carry no data.
 */
namespace Marvin.Models.Dtos
{
    public class AgreementDto
    {
    }
}

/*
 * A memberless class; an instance holds no values of its own.
 */
namespace Marvin.Models.Dtos
{
    public class AzureLogInformationDto
    {
    }
}

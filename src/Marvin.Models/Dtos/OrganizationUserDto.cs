/*
 * A class without properties; new instances hold no data at all.
 */
namespace Marvin.Models.Dtos
{
    public class OrganizationUserDto
    {
    }
}

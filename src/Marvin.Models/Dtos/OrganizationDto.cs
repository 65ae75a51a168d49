/*
 * Declares an empty class in the Dtos namespace, with no members.
 */
namespace Marvin.Models.Dtos
{
    public class OrganizationDto
    {
    }
}

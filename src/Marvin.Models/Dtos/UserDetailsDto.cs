/*
 * A class with no members, so a new instance carries no values.
 */
namespace Marvin.Models.Dtos
{
    public class UserDetailsDto
    {
    }
}

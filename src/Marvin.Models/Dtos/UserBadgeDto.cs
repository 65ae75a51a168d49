/*
 * A memberless class; instances have no properties to read or set.
 */
namespace Marvin.Models.Dtos
{
    public class UserBadgeDto
    {
    }
}

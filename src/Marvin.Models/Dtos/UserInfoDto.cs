/*
 * Holds a single integer user id, zero until it is set.
 */
namespace Marvin.Models.Dtos
{
    public class UserInfoDto
    {
        public int UserID { get; set; }
    }
}

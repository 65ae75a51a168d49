/*
 * Declares a memberless class; its instances hold no data of their own.
 */
namespace Marvin.Models.Dtos
{
    public class UserGroupDto
    {
    }
}

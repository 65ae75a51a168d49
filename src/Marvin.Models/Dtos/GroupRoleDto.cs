/*
 * Declares a class without members; a new instance holds nothing.
 */
namespace Marvin.Models.Dtos
{
    public class GroupRoleDto
    {
    }
}

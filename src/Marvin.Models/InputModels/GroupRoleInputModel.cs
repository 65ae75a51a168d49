/*
 * Has no members; tests expect the role add call to send {}.
 */
namespace Marvin.Models.InputModels
{
    public class GroupRoleInputModel
    {
    }
}

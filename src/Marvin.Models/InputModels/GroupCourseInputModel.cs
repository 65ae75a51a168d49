/*
 * Has no members; tests expect a new instance to be sent as {}.
 */
namespace Marvin.Models.InputModels
{
    public class GroupCourseInputModel
    {
    }
}

/*
 * Has no members; tests expect {} alone and {"4":{}} when keyed by node id.
 */
namespace Marvin.Models.InputModels
{
    public class CourseNodeInputModel
    {
    }
}

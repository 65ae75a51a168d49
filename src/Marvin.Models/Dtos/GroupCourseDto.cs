/*
 * A class with no members; a new instance holds no data.
 */
namespace Marvin.Models.Dtos
{
    public class GroupCourseDto
    {
    }
}

/*
 * Declares an empty data class with no fields or properties.
 */
namespace Marvin.Models.Dtos
{
    public class UserCourseDto
    {
    }
}

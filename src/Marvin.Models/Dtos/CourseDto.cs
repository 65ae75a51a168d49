/*
 * Declares a class with no members; instances hold no values at all.
 */
namespace Marvin.Models.Dtos
{
    public class CourseDto
    {
    }
}

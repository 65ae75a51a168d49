/*
 * Declares a memberless class; its instances carry no data of their own.
 */
namespace Marvin.Models.Dtos
{
    public class CourseCommentsDto
    {
    }
}

/*
 * A memberless data class; instances carry no values of their own.
 */
namespace Marvin.Models.Dtos
{
    public class CourseReviewDto
    {
    }
}

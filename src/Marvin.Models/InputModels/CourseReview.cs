/*
 * Declares an empty class among the input models; instances hold no data.
 */
namespace Marvin.Models.InputModels
{
    public class CourseReview
    {
    }
}

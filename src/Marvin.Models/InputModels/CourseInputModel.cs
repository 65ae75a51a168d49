/*
 * A memberless input class; tests expect a new instance to post as {}.
 */
namespace Marvin.Models.InputModels
{
    public class CourseInputModel
    {
    }
}

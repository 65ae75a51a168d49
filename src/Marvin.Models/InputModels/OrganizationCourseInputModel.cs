/*
 * A memberless input class; tests expect the course link call to post {}.
 */
namespace Marvin.Models.InputModels
{
    public class OrganizationCourseInputModel
    {
    }
}

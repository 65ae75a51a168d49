/*
 * A memberless data class whose instances carry no values of their own.
 */
namespace Marvin.Models.Dtos
{
    public class OrganizationCourseDto
    {
    }
}

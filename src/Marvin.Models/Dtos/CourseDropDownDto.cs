/*
 * An empty class in the Dtos namespace, with no fields or properties.
 */
namespace Marvin.Models.Dtos
{
    public class CourseDropDownDto
    {
    }
}

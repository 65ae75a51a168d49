/*
 * Declares a memberless class in the Dtos namespace, with no values.
 */
namespace Marvin.Models.Dtos
{
    public class GroupDropDownDto
    {
    }
}

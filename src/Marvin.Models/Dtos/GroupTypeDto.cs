/*
 * A memberless data class, with no fields or properties to set.
 */
namespace Marvin.Models.Dtos
{
    public class GroupTypeDto
    {
    }
}

/*
 * Declares an empty data class in the Dtos namespace, with no fields.
 */
namespace Marvin.Models.Dtos
{
    public class ContentDto
    {
    }
}

/*
 * Declares an empty class, holding no fields, properties or other members.
 */
namespace Marvin.Models.Dtos
{
    public class GraderDto
    {
    }
}

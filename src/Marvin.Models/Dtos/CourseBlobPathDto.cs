/*
 * A class without properties; new instances hold nothing to read or set.
 */
namespace Marvin.Models.Dtos
{
    public class CourseBlobPathDto
    {
    }
}

/*
 * Holds one integer node id; tests key node dictionaries by courseNodeId.
 */
namespace Marvin.Models.Dtos
{
    public class CourseNodeDto
    {
        public int CourseNodeId { get; set; }
    }
}

/*
 * An empty class; a new instance has no properties to read.
 */
namespace Marvin.Models.Dtos
{
    public class NodeDropDownDto
    {
    }
}

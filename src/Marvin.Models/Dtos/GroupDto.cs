/*
 * An empty class with no properties; instances carry no data of their own.
 */
namespace Marvin.Models.Dtos
{
    public class GroupDto
    {
    }
}

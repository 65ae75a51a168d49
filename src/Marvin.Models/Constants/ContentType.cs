/*
 * An empty enum; tests cast integers such as 2 into it.
 */
namespace Marvin.Models.Constants
{
    public enum ContentType
    {
    }
}

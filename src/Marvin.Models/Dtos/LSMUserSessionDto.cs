/*
 * Declares an empty class; its instances hold no data of their own.
 */
namespace Marvin.Models.Dtos
{
    public class LSMUserSessionDto
    {
    }
}

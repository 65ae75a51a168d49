/*
 * Declares a memberless class; instances carry no fields or properties.
 */
namespace Marvin.Models.Dtos
{
    public class ProgressPageDto
    {
    }
}

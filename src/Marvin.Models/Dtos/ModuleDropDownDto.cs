/*
 * Declares a memberless class in the Dtos namespace, holding no data.
 */
namespace Marvin.Models.Dtos
{
    public class ModuleDropDownDto
    {
    }
}

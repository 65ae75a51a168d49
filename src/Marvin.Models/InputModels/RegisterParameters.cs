/*
 * An empty class among the input models, with no fields or properties.
 */
namespace Marvin.Models.InputModels
{
    public class RegisterParameters
    {
    }
}

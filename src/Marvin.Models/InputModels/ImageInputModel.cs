/*
 * Declares an empty input class; tests pass a new instance to the logo upload.
 */
namespace Marvin.Models.InputModels
{
    public class ImageInputModel
    {
    }
}

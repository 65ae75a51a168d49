/*
 * An empty input class; instances carry no values at all.
 */
namespace Marvin.Models.InputModels
{
    public class UserInputModel
    {
    }
}

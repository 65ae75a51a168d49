/*
 * An input class with no members; a new instance holds no data.
 */
namespace Marvin.Models.InputModels
{
    public class UserDetailsInputModel
    {
    }
}

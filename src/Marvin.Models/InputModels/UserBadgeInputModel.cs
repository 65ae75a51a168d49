/*
 * Declares an empty input class with no properties to set.
 */
namespace Marvin.Models.InputModels
{
    public class UserBadgeInputModel
    {
    }
}

/*
 * A memberless input class; tests expect the group type add to send {}.
 */
namespace Marvin.Models.InputModels
{
    public class GroupTypeInputModel
    {
    }
}

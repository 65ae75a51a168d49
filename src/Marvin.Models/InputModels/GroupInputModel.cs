/*
 * A memberless input class; tests expect an empty group to post as {}.
 */
namespace Marvin.Models.InputModels
{
    public class GroupInputModel
    {
    }
}

/*
 * Declares a memberless input class, with no fields or properties.
 */
namespace Marvin.Models.InputModels
{
    public class UserEngagementResultsInputModel
    {
    }
}

/*
 * A memberless input class; tests expect the grading call to send {}.
 */
namespace Marvin.Models.InputModels
{
    public class FeedbackInputModel
    {
    }
}

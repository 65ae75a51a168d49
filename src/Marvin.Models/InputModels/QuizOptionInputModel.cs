/*
 * Declares a memberless input class whose instances hold no data.
 */
namespace Marvin.Models.InputModels
{
    public class QuizOptionInputModel
    {
    }
}

/*
 * An input class with no members, so instances carry no values.
 */
namespace Marvin.Models.InputModels
{
    public class QuizAnswerInputModel
    {
    }
}

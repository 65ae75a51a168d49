/*
 * Declares an empty input class; tests submit a new instance of it.
 */
namespace Marvin.Models.InputModels
{
    public class QuestionAnswerInputModel
    {
    }
}

/*
 * Declares an input class without members; new instances hold nothing.
 */
namespace Marvin.Models.InputModels
{
    public class SurveyAnswerInputModel
    {
    }
}

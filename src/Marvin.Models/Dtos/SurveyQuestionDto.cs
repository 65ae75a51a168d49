/*
 * An empty class with no fields; a new instance holds nothing.
 */
namespace Marvin.Models.Dtos
{
    public class SurveyQuestionDto
    {
    }
}

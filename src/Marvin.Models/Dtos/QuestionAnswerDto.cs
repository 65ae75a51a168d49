/*
 * An empty data class with no members and no values to set.
 */
namespace Marvin.Models.Dtos
{
    public class QuestionAnswerDto
    {
    }
}

/*
 * A memberless class in the Dtos namespace, with no fields to set.
 */
namespace Marvin.Models.Dtos
{
    public class QuizAnswerDto
    {
    }
}

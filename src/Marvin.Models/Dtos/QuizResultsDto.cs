/*
 * Declares a memberless data class whose instances carry no values at all.
 */
namespace Marvin.Models.Dtos
{
    public class QuizResultsDto
    {
    }
}

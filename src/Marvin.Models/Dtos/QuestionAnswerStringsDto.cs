/*
 * Declares a class with no members; its instances hold no data.
 */
namespace Marvin.Models.Dtos
{
    public class QuestionAnswerStringsDto
    {
    }
}

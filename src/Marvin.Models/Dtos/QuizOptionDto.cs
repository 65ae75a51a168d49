/*
 * A class with no properties, so instances hold no data of their own.
 */
namespace Marvin.Models.Dtos
{
    public class QuizOptionDto
    {
    }
}

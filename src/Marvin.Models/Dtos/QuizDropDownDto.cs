/*
 * Declares an empty class; a new instance carries no values.
 */
namespace Marvin.Models.Dtos
{
    public class QuizDropDownDto
    {
    }
}

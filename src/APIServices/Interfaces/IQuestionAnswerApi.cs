/*
 * Declares asynchronous submission of one question answer, which returns a bool, and retrieval of
 * all answered questions for a user in a course.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Marvin.Models.Dtos;
using Marvin.Models.InputModels;
#nullable enable
namespace APIServices.Interfaces
{
    public interface IQuestionAnswerApi
    {
        Task<bool> SubmitQuestionAnswer(QuestionAnswerInputModel questionAnswer);
        Task<List<QuestionAnswerDto>> GetAllAnsweredQuestions(int userId, int courseId);
    }
}

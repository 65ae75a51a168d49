/*
 * Declares asynchronous submission of a batch of quiz answers, and lookups of a user's quiz
 * answers in a course, either for every quiz or for one quiz id.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Marvin.Models.Dtos;
using Marvin.Models.InputModels;
#nullable enable
namespace APIServices.Interfaces
{
    public interface IQuizAnswerApi
    {
        Task<bool> SubmitQuizAnswers(List<QuizAnswerInputModel> quizAnswers);
        Task<List<QuizAnswerDto>> GetAllQuizzes(int userId, int courseId);
        Task<List<QuizAnswerDto>> GetUserQuizz(int userId, int courseId, int quizId);
        Task<int> getTotalQuizCount(int courseId);
    }
}

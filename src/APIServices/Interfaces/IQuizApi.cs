using System.Collections.Generic;
using System.Threading.Tasks;
using Marvin.Models.Dtos;
using Marvin.Models.InputModels;
#nullable enable
namespace APIServices.Interfaces
{
    /// <summary>
    /// Both methods are annotated to return a nullable list, so callers must check for null before
    /// iterating the options.
    /// </summary>
    public interface IQuizApi
    {
        /// <summary>
        /// Gets the options for the user to validate
        /// </summary>
        /// <param name="quizId"></param>
        /// <param name="isShowResult"></param>
        /// <returns>The quiz options</returns>
        Task<List<QuizOptionDto>?> GetQuizOptions(int quizId, bool isShowResult);
        /// <summary>
        /// Determine if the given response is correct or not
        /// </summary>
        /// <param name="quizOptionInputModel"></param>
        /// <param name="quizId"></param>
        /// <returns>The validated quiz options</returns>
        Task<List<QuizOptionDto>?> ValidateResponse(QuizOptionInputModel quizOptionInputModel, int quizId);
    }
}

/*
 * Declares asynchronous survey access: finding a course's survey id from a when string, reading
 * its questions, fetching a possibly null taken record for a user, and posting answers and taken
 * records.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Marvin.Models.Dtos;
using Marvin.Models.InputModels;
#nullable enable
namespace APIServices.Interfaces
{
    public interface ISurveyApi
    {
        Task<List<SurveyQuestionDto>> GetSurveyQuestions(int surveyId);
        Task<int> GetSurveyId(int courseId, string when);
        Task<SurveyTakenDto?> GetTakenSurvey(int surveyId, int userId);
        Task PostSurvey(List<SurveyAnswerInputModel> surveyAnswers);
        Task PostSurveyTaken(SurveyTakenInputModel surveyTaken);
    }
}

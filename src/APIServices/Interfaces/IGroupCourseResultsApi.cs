/*
 * Declares asynchronous access to course results: saving feedback with a grade, reading quiz
 * results per group and course, reading question answer strings with an optional group id, and
 * listing graders.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Marvin.Models.Dtos;
using Marvin.Models.InputModels;
#nullable enable
namespace APIServices.Interfaces
{
    public interface IGroupCourseResultsApi
    {
        Task<bool> UpdateFeedbackAndGrade(FeedbackInputModel feedback);
        Task<List<QuizResultsDto>> GetQuizResults(int groupId, int courseId);
        Task<List<QuestionAnswerStringsDto>> GetQuestionAnswerStrings(int? groupId, int courseId);
        Task<List<GraderDto>> GetGraderDtos();
    }
}

using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Marvin.Models.Dtos;
using Marvin.Models.InputModels;

#nullable enable
namespace APIServices.Interfaces
{
    public interface IUserCourseApi
    {
        Task UpdateLastLoginDate(int userId);
        Task<UserCourseDto?> GetRegisteredCourse(int userId, int courseId, int? groupId = null);
        Task<List<UserCourseDto?>?> GetRegisteredCourses(int userId);
        Task<List<UserCourseDto?>> GetAllUserCourse(int userId);
        Task<(bool, string?)> GetUserAllowedAccess(int userId, int courseId, int? groupId);
        Task<List<int>> GetVisitedContent(int userId, int courseId);
        Task<List<UserEngagementSurveyDto?>?> GetUserEngagementSurvey(string language);
        Task<CourseReviewDto?> GetUserReview(int userId, int courseId, int? groupId);
        Task<bool> RegisterForCourse(int userId, int courseId, int? groupId = null);
        Task<bool> SetVisitDuration(UserNodeVisitInputModel visit);
        Task<bool> SubmitAreaOfInterestEvents(List<AreaOfInterestEventInputModel> aoiEvents);
        Task PostUserEngagementResults(int userId, int courseId, List<UserEngagementResultsInputModel> answers);
        Task PostUserReview(int userId, int courseId, int? groupId, CourseReview Review);
        Task<bool> DeleteUserCourse(int userId, int courseId, int? groupID = null);
        Task<int?> GetLastVisitedContent(int userId, int courseId);
    }
}

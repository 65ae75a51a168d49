/*
 * Declares the per-user course contract implemented by UserCourseApi: registration, progress,
 * visit timing, surveys, reviews and unenrolment.
 */
using Marvin.Models.Dtos;
using Marvin.Models.InputModels;

namespace APIServices.Interfaces
{
    public interface IUserCourseApi
    {
        Task<UserCourseDto?> GetRegisteredCourse(int userId, int courseId, int? groupId = null);
        Task UpdateLastLoginDate(int userId);
        Task<List<UserCourseDto>?> GetRegisteredCourses(int userId);
        Task<List<UserCourseDto>?> GetAllUserCourse(int userId);
        /// <summary>
        /// The tuple pairs the access flag with the server's reason text.
        /// </summary>
        Task<(bool isAllowed, string reason)> GetUserAllowedAccess(int userId, int courseId, int? groupId);
        Task<List<int>?> GetVisitedContent(int userId, int courseId);
        /// <summary>
        /// Null covers both no content and any failed status in UserCourseApi.
        /// </summary>
        Task<int?> GetLastVisitedContent(int userId, int courseId);
        Task<List<UserEngagementSurveyDto>> GetUserEngagementSurvey(String language);
        Task<CourseReviewDto?> GetUserReview(int userId, int courseId, int? groupId);
        /// <summary>
        /// In UserCourseApi the bool-returning writes here and below report failure as false,
        /// whereas the two Task-only posts throw.
        /// </summary>
        Task<bool> RegisterForCourse(int userId, int courseId, int? groupId = null);
        Task<bool> SetVisitDuration(UserNodeVisitInputModel visit);
        Task<bool> SubmitAreaOfInterestEvents(List<AreaOfInterestEventInputModel> aoiEvents);
        Task PostUserEngagementResults(int userId, int courseId, List<UserEngagementResultsInputModel> answers);
        Task PostUserReview(int userId, int courseId, int? groupId, CourseReview Review);
        Task<bool> DeleteUserCourse(int userId, int courseId, int? groupID = null);
    }
}

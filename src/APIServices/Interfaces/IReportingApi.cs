/*
 * Declares asynchronous reports for a group and course: per-user course details, narrowed further
 * by node, quiz and module ids, and per-user quiz engagement results.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Marvin.Models.Dtos;

namespace APIServices.Interfaces
{
    public interface IReportingApi
    {
        Task<List<UserCourseDetail>> GetUserCourseDetails(int groupId, int courseId, int nodeId, int quizId, int moduleId);
        Task<List<UserQuizEngagementResult>> GetUserQuizEngagementsSp(int groupId, int courseId);
    }
}

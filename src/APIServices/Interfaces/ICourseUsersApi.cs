/*
 * Declares asynchronous lookups and changes of the links between users and courses. GetUserLang
 * takes a nullable group id, so callers may pass no group.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Marvin.Models.Dtos;

namespace APIServices.Interfaces
{
    public interface ICourseUsersApi
    {
        Task<List<UserCourseDto>> GetAllCourseUsers();
        Task<List<UserCourseDto>> GetCourseUsersForOrganization(int organizationId);
        Task<bool> DeleteUserFromCourse(int courseId, int userId);
        Task<bool> AddUserToCourse(int courseId, int userId);
        Task<string> GetUserLang(int userId, int courseId, int? groupId);
    }
}

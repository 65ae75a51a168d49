/*
 * Declares the asynchronous contract for groups: reading groups with their users, courses, types
 * and roles, and adding, editing and removing each of these. Group types are added under an
 * organization id and roles under a group type id. Role removal takes the whole chain of
 * organization, type and role ids.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Marvin.Models.Dtos;
using Marvin.Models.InputModels;
#nullable enable
namespace APIServices.Interfaces
{
    public interface IGroupApi
    {
        Task<List<GroupDto>> GetAllGroups();
        Task<GroupDto> GetGroup(int groupId);
        Task<string> GetGroupName(int groupId);
        Task<List<UserInfoDto>> GetGroupUsers(int groupId);
        Task<List<GroupDropDownDto>> GetGroupForTeacher(int teacherId);
        Task<List<UserGroupDto>> GetGroupUsersData(int groupId);
        Task<List<GroupCourseDto>> GetGroupCoursesData(int groupId);
        Task<List<CourseDto>> GetGroupCourses(int groupId);
        Task<List<GroupRoleDto>> GetGroupTypeRoles(int groupTypeId);
        Task<List<GroupDto>> GetGroupsInOrganization(int orgId);
        Task<List<GroupTypeDto>> GetGroupTypesInOrganization(int orgId);
        Task<GroupDto> AddGroup(GroupInputModel newGroup);
        Task<UserGroupDto> AddGroupUser(int groupId, int userId, UserGroupInputModel newGroupUser);
        Task<GroupCourseDto> AddGroupCourse(int groupId, int courseId, GroupCourseInputModel newGroupCourse);
        Task<GroupTypeDto> AddGroupType(int orgId, GroupTypeInputModel newGroupType);
        Task<GroupRoleDto> AddGroupRole(int groupTypeId, GroupRoleInputModel newGroupRole);
        Task<GroupDto> EditGroup(int groupId, GroupInputModel editedGroup);
        /// <summary>
        /// Renames from a plain string and returns a bool, whereas EditGroup takes a full input
        /// model and returns a GroupDto.
        /// </summary>
        Task<bool> EditGroupName(int groupId, string newName);
        /// <summary>
        /// Is keyed by a single user-group id, rather than by the group id and user id pair used in
        /// AddGroupUser and RemoveGroupUser.
        /// </summary>
        Task<UserGroupDto> EditUserGroup(int userGroupId, UserGroupInputModel editedGroup);
        Task<bool> DeleteGroup(int groupId);
        Task<bool> RemoveGroupUser(int groupId, int userId);
        Task<bool> RemoveGroupCourse(int groupId, int courseId);
        /// <summary>
        /// Unlike the group, user and course removals above, the type and role removals return only
        /// a Task, with no bool.
        /// </summary>
        Task RemoveGroupType(int orgId, int groupTypeId);
        Task RemoveGroupRole(int orgId, int groupTypeId, int groupRoleId);
    }
}

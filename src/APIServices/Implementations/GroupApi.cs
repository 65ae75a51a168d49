/*
 * Typed client for the group endpoints under /api/groups: each method builds a path from
 * baseApiUrl and ids, sends one request through the shared HttpClient and maps the JSON reply to a
 * DTO. Plain reads let GetFromJsonAsync throw on a failed status, except the two ...Data reads,
 * which log and return null. Writes and deletes log the body of a 400; AddGroup, AddGroupUser,
 * DeleteGroup and the RemoveGroupUser/Course methods then return null or false, while the others
 * fall through to EnsureSuccessStatusCode and throw. Methods share no state beyond the client and
 * logger, so calls may run in any order.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using APIServices.Interfaces;
using Marvin.Models.Dtos;
using Marvin.Models.InputModels;
using Microsoft.Extensions.Logging;

namespace APIServices.Implementations
{
    public class GroupApi : IGroupApi
    {
        private readonly HttpClient _httpClient;
        private readonly ILogger<GroupApi> _logger;
        /// <summary>
        /// Starts with a slash, so when the HttpClient has a BaseAddress the path is resolved from
        /// the host root and replaces any path segment in that address.
        /// </summary>
        private readonly string baseApiUrl = "/api/groups";


        public GroupApi(HttpClient httpClient, ILogger<GroupApi> logger)
        {
            _httpClient = httpClient;
            _logger = logger;
        }



        public async Task<List<GroupDto>> GetAllGroups()
        {
            var url = baseApiUrl;
            // GetFromJsonAsync throws HttpRequestException on a non-success status, so callers see
            // an exception rather than an empty list.
            var result = await _httpClient.GetFromJsonAsync<List<GroupDto>>(url);
            return result;
        }
        public async Task<List<GroupDropDownDto>> GetGroupForTeacher(int teacherId)
        {
            var url = $"{baseApiUrl}/GetGroupForTeacher/{teacherId}";
            var result = await _httpClient.GetFromJsonAsync<List<GroupDropDownDto>>(url);
            return result;
        }


        public async Task<GroupDto> GetGroup(int groupId)
        {
            var url = $"{baseApiUrl}/{groupId}";
            var result = await _httpClient.GetFromJsonAsync<GroupDto>(url);
            return result;
        }
        public async Task<string> GetGroupName(int groupId)
        {
            var url = $"{baseApiUrl}/GetGroupName/{groupId}";
            // The body is returned as raw text without JSON decoding; a non-success status throws
            // HttpRequestException.
            var result = await _httpClient.GetStringAsync(url);
            return result;
        }
        public async Task<List<Marvin.Models.Dtos.UserGroupDto>> GetGroupUsersData(int groupId)
        {
            var url = $"{baseApiUrl}/{groupId}/usersGroupData";
            // Any failure here is caught and logged, whether a non-2xx status, a network error or
            // malformed JSON, and the caller gets null, so callers must handle null as well as an
            // empty list.
            try
            {
                var result = await _httpClient.GetFromJsonAsync<List<UserGroupDto>>(url);
                return result;
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, $"Could not get users data for group with id: {groupId}");
                return null;
            }
        }
        public async Task<List<Marvin.Models.Dtos.GroupCourseDto>> GetGroupCoursesData(int groupId)
        {
            var url = $"{baseApiUrl}/{groupId}/groupCoursesData";
            // Same catch-all as GetGroupUsersData: failures are logged with the group id and turn
            // into null instead of an exception.
            try
            {
                var result = await _httpClient.GetFromJsonAsync<List<GroupCourseDto>>(url);
                return result;
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, $"Could not get courses data for group with id: {groupId}");
                return null;
            }
        }



        public async Task<List<UserInfoDto>> GetGroupUsers(int groupId)
        {
            var url = $"{baseApiUrl}/{groupId}/users";
            var result = await _httpClient.GetFromJsonAsync<List<UserInfoDto>>(url);
            return result;
        }
        public async Task<List<CourseDto>> GetGroupCourses(int groupId)
        {
            var url = $"{baseApiUrl}/{groupId}/courses";
            var result = await _httpClient.GetFromJsonAsync<List<CourseDto>>(url);
            return result;
        }
        public async Task<List<GroupRoleDto>> GetGroupTypeRoles(int groupTypeId)
        {
            // The group type id, not a group id, sits in the path, so this reads
            // /api/groups/grouptypes/{id}/roles; AddGroupRole posts to the same path.
            var url = $"{baseApiUrl}/grouptypes/{groupTypeId}/roles";
            var result = await _httpClient.GetFromJsonAsync<List<GroupRoleDto>>(url);
            return result;
        }
        public async Task<List<GroupDto>> GetGroupsInOrganization(int orgId)
        {
            var url = $"{baseApiUrl}/organization/{orgId}";
            var result = await _httpClient.GetFromJsonAsync<List<GroupDto>>(url);
            return result;
        }
        public async Task<List<GroupTypeDto>> GetGroupTypesInOrganization(int orgId)
        {
            var url = $"{baseApiUrl}/organization/{orgId}/grouptypes";
            var result = await _httpClient.GetFromJsonAsync<List<GroupTypeDto>>(url);
            return result;
        }
        public async Task<bool> EditGroupName(int groupId, string newName)
        {
            var url = $"{baseApiUrl}/EditGroupName/{groupId}";
            // The new name is sent as a bare JSON string, so the name Math gives the body "Math"
            // with quotes, not an object.
            var response = await _httpClient.PostAsJsonAsync(url, newName);
            // The && short-circuits, so the body is read only on a 2xx; it must then be the text
            // true or false (case and surrounding whitespace ignored) or bool.Parse throws
            // FormatException. A failed status gives false with nothing logged.
            return response.IsSuccessStatusCode && bool.Parse(await response.Content.ReadAsStringAsync());
        }
        public async Task<GroupDto> AddGroup(GroupInputModel newGroup)//create new group
        {
            var url = baseApiUrl;
            var result = await _httpClient.PostAsJsonAsync(url, newGroup);

            // The 400 body holds the server's reason; it is wrapped in an Exception so the logger
            // records the text, and null is returned instead of throwing. Any other failure status
            // throws at EnsureSuccessStatusCode.
            if (result.StatusCode == System.Net.HttpStatusCode.BadRequest)
            {
                var content = await result.Content.ReadAsStringAsync();
                _logger.LogError(new Exception(content), "Could not add new group");
                return null;
            }
            result.EnsureSuccessStatusCode();
            var returnedModel = await result.Content.ReadFromJsonAsync<GroupDto>();
            return returnedModel;
        }
        public async Task<UserGroupDto> AddGroupUser(int groupId, int userId, UserGroupInputModel newGroupUser)
        {
            var url = $"{baseApiUrl}/{groupId}/user/{userId}";
            // userId travels in the path and newGroupUser is sent as the JSON body.
            var result = await _httpClient.PostAsJsonAsync(url, newGroupUser);

            if (result.StatusCode == System.Net.HttpStatusCode.BadRequest)
            {
                var content = await result.Content.ReadAsStringAsync();
                _logger.LogError(new Exception(content), "Could not attach user to group");
                return null;
            }
            // A 204 has no JSON, so ReadFromJsonAsync would throw on it; returning null here
            // avoids that, though a 400 also returns null, so null alone does not tell the two
            // apart.
            if (result.StatusCode == System.Net.HttpStatusCode.NoContent)
            {
                var content = await result.Content.ReadAsStringAsync();
                _logger.LogInformation("No content was returned from the post request", content);
                return null;
            }
            result.EnsureSuccessStatusCode();
            var returnedModel = await result.Content.ReadFromJsonAsync<UserGroupDto>();
            return returnedModel;
        }
        public async Task<GroupCourseDto> AddGroupCourse(int groupId, int courseId, GroupCourseInputModel newGroupCourse)
        {
            var url = $"{baseApiUrl}/{groupId}/course/{courseId}";
            var result = await _httpClient.PostAsJsonAsync(url, newGroupCourse);

            // Unlike AddGroup, a 400 is only logged here; control falls through and
            // EnsureSuccessStatusCode then throws, so the caller gets an HttpRequestException
            // while the log keeps the server's message.
            if (result.StatusCode == System.Net.HttpStatusCode.BadRequest)
            {
                var content = await result.Content.ReadAsStringAsync();
                _logger.LogError(new Exception(content), "Could not attach course to group");
            }
            result.EnsureSuccessStatusCode();
            var returnedModel = await result.Content.ReadFromJsonAsync<GroupCourseDto>();
            return returnedModel;
        }
        public async Task<GroupTypeDto> AddGroupType(int orgId, GroupTypeInputModel newGroupType)
        {
            var url = $"{baseApiUrl}/organization/{orgId}/grouptypes";
            var result = await _httpClient.PostAsJsonAsync(url, newGroupType);

            // A 400 is logged and then thrown by EnsureSuccessStatusCode below, as in
            // AddGroupCourse.
            if (result.StatusCode == System.Net.HttpStatusCode.BadRequest)
            {
                var content = await result.Content.ReadAsStringAsync();
                _logger.LogError(new Exception(content), "Could not add new group type to organization");
            }
            result.EnsureSuccessStatusCode();
            var returnedModel = await result.Content.ReadFromJsonAsync<GroupTypeDto>();
            return returnedModel;
        }
        public async Task<GroupRoleDto> AddGroupRole(int groupTypeId, GroupRoleInputModel newGroupRole)
        {
            var url = $"{baseApiUrl}/grouptypes/{groupTypeId}/roles";
            var result = await _httpClient.PostAsJsonAsync(url, newGroupRole);

            // Same log-then-throw handling as AddGroupType: the 400 message reaches the log, and
            // the caller gets an exception.
            if (result.StatusCode == System.Net.HttpStatusCode.BadRequest)
            {
                var content = await result.Content.ReadAsStringAsync();
                _logger.LogError(new Exception(content), "Could not add new group role to group type");
            }
            result.EnsureSuccessStatusCode();
            var returnedModel = await result.Content.ReadFromJsonAsync<GroupRoleDto>();
            return returnedModel;
        }



        public async Task<GroupDto> EditGroup(int groupId, GroupInputModel editedGroup)
        {
            var url = $"{baseApiUrl}/{groupId}";
            var result = await _httpClient.PutAsJsonAsync(url, editedGroup);
            // The updated GroupDto is read back from the reply, so a 2xx with an empty body would
            // make ReadFromJsonAsync throw; a 400 is logged and then thrown below.
            if (result.StatusCode == System.Net.HttpStatusCode.BadRequest)
            {
                var content = await result.Content.ReadAsStringAsync();
                _logger.LogError(new Exception(content), $"Could not edit group with id: {groupId}");
            }
            result.EnsureSuccessStatusCode();
            var returnedModel = await result.Content.ReadFromJsonAsync<GroupDto>();
            return returnedModel;
        }
        public async Task<UserGroupDto> EditUserGroup(int userGroupId, UserGroupInputModel editedGroup)
        {
            // The path takes a userGroupId, not the groupId and userId pair that AddGroupUser and
            // RemoveGroupUser use.
            var url = $"{baseApiUrl}/userGroup/{userGroupId}";
            var result = await _httpClient.PutAsJsonAsync(url, editedGroup);
            if (result.StatusCode == System.Net.HttpStatusCode.BadRequest)
            {
                var content = await result.Content.ReadAsStringAsync();
                _logger.LogError(new Exception(content), $"Could not edit userGroup with id: {userGroupId}");
            }
            result.EnsureSuccessStatusCode();
            var returnedModel = await result.Content.ReadFromJsonAsync<UserGroupDto>();
            return returnedModel;
        }



        public async Task<bool> DeleteGroup(int groupId)
        {
            var url = $"{baseApiUrl}/{groupId}";
            // Returns false only on a 400, after logging; every other non-2xx status throws, and
            // any 2xx, with or without a body, returns true.
            var result = await _httpClient.DeleteAsync(url);
            if (result.StatusCode == System.Net.HttpStatusCode.BadRequest)
            {
                var content = await result.Content.ReadAsStringAsync();
                _logger.LogError(new Exception(content), $"Could not delete group with id: {groupId}");
                return false;
            }
            result.EnsureSuccessStatusCode();
            return true;
        }
        public async Task<bool> RemoveGroupUser(int groupId, int userId)
        {
            var url = $"{baseApiUrl}/{groupId}/user/{userId}";
            var result = await _httpClient.DeleteAsync(url);
            if (result.StatusCode == System.Net.HttpStatusCode.BadRequest)
            {
                var content = await result.Content.ReadAsStringAsync();
                _logger.LogError(new Exception(content), $"Could not remove user id: {userId} from group with id: {groupId}");
                return false;
            }
            // A 404 is handled like a 400, logged and returned as false, so only other failure
            // statuses reach EnsureSuccessStatusCode and throw.
            if (result.StatusCode == System.Net.HttpStatusCode.NotFound)
            {
                var content = await result.Content.ReadAsStringAsync();
                _logger.LogError(new Exception(content), $"Could not find user: {userId} in group: {groupId}");
                return false;
            }
            result.EnsureSuccessStatusCode();
            return true;
        }
        public async Task<bool> RemoveGroupCourse(int groupId, int courseId)
        {
            var url = $"{baseApiUrl}/{groupId}/course/{courseId}";
            var result = await _httpClient.DeleteAsync(url);
            if (result.StatusCode == System.Net.HttpStatusCode.BadRequest)
            {
                var content = await result.Content.ReadAsStringAsync();
                _logger.LogError(new Exception(content), $"Could not remove course id: {courseId} from group with id: {groupId}");
                return false;
            }
            // Same 400 and 404 handling as RemoveGroupUser, keyed on courseId instead of userId.
            if (result.StatusCode == System.Net.HttpStatusCode.NotFound)
            {
                var content = await result.Content.ReadAsStringAsync();
                _logger.LogError(new Exception(content), $"Could not find course: {courseId} in group: {groupId}");
                return false;
            }
            result.EnsureSuccessStatusCode();
            return true;
        }
        public async Task RemoveGroupType(int orgId, int groupTypeId)
        {
            // Returns no value; success shows only as not throwing, since every non-2xx status,
            // 400 included after logging, ends in EnsureSuccessStatusCode.
            var url = $"{baseApiUrl}/organization/{orgId}/grouptypes/{groupTypeId}";
            var result = await _httpClient.DeleteAsync(url);
            if (result.StatusCode == System.Net.HttpStatusCode.BadRequest)
            {
                var content = await result.Content.ReadAsStringAsync();
                _logger.LogError(new Exception(content), $"Could not remove group type id: {groupTypeId} from organization with id: {orgId}");
            }
            result.EnsureSuccessStatusCode();
        }
        public async Task RemoveGroupRole(int orgId, int groupTypeId, int groupRoleId)
        {
            // The path nests the role under the type under the organization, while AddGroupRole
            // and GetGroupTypeRoles address roles by group type alone under /grouptypes.
            var url = $"{baseApiUrl}/organization/{orgId}/grouptypes/{groupTypeId}/grouprole/{groupRoleId}";
            var result = await _httpClient.DeleteAsync(url);
            if (result.StatusCode == System.Net.HttpStatusCode.BadRequest)
            {
                var content = await result.Content.ReadAsStringAsync();
                _logger.LogError(new Exception(content), $"Could not remove group role id: {groupRoleId} from group type with id: {groupTypeId}");
            }
            result.EnsureSuccessStatusCode();
        }
    }
}

/*
 * HTTP client for user-course records: listing them, adding and removing a user from a course, and
 * reading a user's language for a course. Add and delete report the outcome as a bool taken from
 * the status code rather than throwing on a failed status.
 */
using Marvin.Models.Dtos;
using Marvin.Models.InputModels;
using System.Net.Http.Json;
using APIServices.Interfaces;
using Microsoft.Extensions.Logging;

namespace APIServices.Implementations;

public class CourseUsersApi : ICourseUsersApi
{
    private readonly HttpClient _httpClient;
    private readonly ILogger<CourseUsersApi> _logger;

    public CourseUsersApi(HttpClient httpClient, ILogger<CourseUsersApi> logger)
    {
        _httpClient = httpClient;
        _logger = logger;
    }

    public async Task<List<UserCourseDto>> GetAllCourseUsers()
    {
        var url = "api/CourseUsers";
        return await _httpClient.GetFromJsonAsync<List<UserCourseDto>>(url);
    }

    public async Task<List<UserCourseDto>> GetCourseUsersForOrganization(int organizationId)
    {
        var url = $"api/CourseUsers/GetCourseUsersForOrganization/{organizationId}";
        return await _httpClient.GetFromJsonAsync<List<UserCourseDto>>(url);
    }


    public async Task<bool> DeleteUserFromCourse(int courseId, int userId)
    {
        // The route puts userId before courseId, the reverse of the parameter order.
        var url = $"api/CourseUsers/{userId}/{courseId}";

        var result = await _httpClient.DeleteAsync(url);

        return result.IsSuccessStatusCode;
    }

    public async Task<bool> AddUserToCourse(int courseId, int userId)
    {
        var input = new UserCoursesInputModel()
        {
            UserId = userId,
            CourseId = courseId
        };
        var url = "api/CourseUsers";
        var result =
            await _httpClient.PostAsJsonAsync(url,input);

        return result.IsSuccessStatusCode;
    }

    public async Task<string> GetUserLang(int userId, int courseId, int? groupId)
    {
        // A null groupId interpolates as an empty string, so userId 3, courseId 7 and no group
        // give api/CourseUsers/GetUserLang/3/7/ with a trailing slash.
        var url = $"api/CourseUsers/GetUserLang/{userId}/{courseId}/{groupId}";
        var httpResponse = await _httpClient.GetAsync(url);
        httpResponse.EnsureSuccessStatusCode();
        // Returns the raw body text, without JSON decoding.
        return await httpResponse.Content.ReadAsStringAsync();
        
    }
}

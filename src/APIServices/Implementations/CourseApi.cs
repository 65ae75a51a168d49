/*
 * Typed HTTP client for the course endpoints: each method builds a route from its arguments, sends
 * one request through the injected HttpClient and maps the JSON reply to DTOs or strings. Reads
 * rely on GetFromJsonAsync or GetStringAsync, which throw on any non-success status. Writes check
 * for a 400 first, log the response body as the error reason, and then call
 * EnsureSuccessStatusCode, so a 400 is both logged and thrown while other failures are thrown
 * unlogged. The relative routes need the client's BaseAddress to be set.
 */
using System.Net;
using System.Net.Http.Json;
using APIServices.Interfaces;
using Marvin.Models.Dtos;
using Microsoft.Extensions.Logging;
using Marvin.Models.InputModels;

namespace APIServices.Implementations;

public class CourseApi : ICourseApi
{

    private readonly HttpClient _httpClient;

    private readonly ILogger<CourseApi> _logger;

    public CourseApi(HttpClient httpClient,ILogger<CourseApi> logger)
    {
        _httpClient = httpClient;
        _logger = logger;
    }

    public async Task<CourseDto> AddCourse(CourseInputModel newCourse)
    {
        
        var url = $"/api/Courses";
        var result =
            await _httpClient.PostAsJsonAsync(url, newCourse);
        // A 400 body carries the server's reason; it is read and logged here because the exception
        // thrown below does not include it.
        if (result.StatusCode == HttpStatusCode.BadRequest)
        {
            var reason = await result.Content.ReadAsStringAsync();
            _logger.LogError(new Exception(reason), "Could not add new course");
        }

        result.EnsureSuccessStatusCode();
        var returnedCourse = await result.Content.ReadFromJsonAsync<CourseDto>();
        return returnedCourse;
    }

    public async Task<List<CourseDropDownDto>> GetCourseForGroup(int groupId)
    {
        var url = $"/api/Courses/GetCourseForGroup/{groupId}";
        return await _httpClient.GetFromJsonAsync<List<CourseDropDownDto>>(url);
    }

    public async Task<List<CourseDto>> GetCourses()
    {
        var url = $"/api/Courses";
        return await _httpClient.GetFromJsonAsync<List<CourseDto>>(url);
    }


    public async Task<string> GetDefaultCulture(int courseId)
    {
        var url = $"/api/Courses/GetDefaultCulture/{courseId}";
        // GetStringAsync returns the body text as-is, without JSON decoding, and throws on a
        // non-success status.
        return await _httpClient.GetStringAsync(url);
    }

    public async Task<List<LanguageDto>> GetLanguagesList()
    {
        var url = $"/api/Courses/GetLanguagesList";
        return await _httpClient.GetFromJsonAsync<List<LanguageDto>>(url);
    }

    public async Task<List<CourseDto>> GetCoursesForOrganization(int organizationId)
    {
        var url = $"/api/Courses/GetCoursesForOrganization/{organizationId}";
        return await _httpClient.GetFromJsonAsync<List<CourseDto>>(url);
    }

    public async Task<CourseDto> GetCourse(int courseId)
    {
        var url = $"/api/Courses/{courseId}";
        return await _httpClient.GetFromJsonAsync<CourseDto>(url);
    }

   

    public async Task<CourseFormat?> GenerateCourse(string text)
    {
        // EscapeDataString percent-encodes the whole prompt, so spaces, '/' and '?' in it stay
        // inside one path segment instead of splitting the route or starting a query; e.g. "a/b c"
        // becomes "a%2Fb%20c".
        var url = $"/api/Courses/GenerateCourse/" + Uri.EscapeDataString(text);
        var result = await _httpClient.GetFromJsonAsync<CourseFormat>(url);
        return result;
    }

    public async Task<string?> GenerateNodeContent(string text, Marvin.Models.Constants.ContentType contentType)
    {
        try
        {
            // The enum is sent as its numeric value, not its name.
            var url = $"/api/Courses/GenerateNodeContent/{Uri.EscapeDataString(text)}/{(int)contentType}";
            var result = await _httpClient.GetAsync(url);
            // Only 200 yields content; any other status, including other 2xx codes, falls through
            // to return null without throwing.
            if (result.StatusCode == HttpStatusCode.OK)
            {
                var content = await result.Content.ReadAsStringAsync();
                return content;
            }
        }
        catch (Exception e)
        {
            // Transport and cancellation errors are printed to the console and rethrown, so
            // callers still see them.
            Console.WriteLine(e);
            throw;
        }

        return null;
    }

    public async Task DeleteCourse(int courseId)
    {
        var url = $"/api/Courses/{courseId}";
        var result = await _httpClient.DeleteAsync(url);
        if (result.StatusCode == HttpStatusCode.BadRequest)
        {
            var reason = await result.Content.ReadAsStringAsync();
            _logger.LogError(new Exception(reason), $"Could not delete course with id: {courseId}");
        }

        result.EnsureSuccessStatusCode();
    }

    public async Task UpdateCourse(int courseId, CourseInputModel updatedCourse)
    {
        var url = $"api/Courses/{courseId}";
        var result =
            await _httpClient.PutAsJsonAsync(url, updatedCourse);
        if (result.StatusCode == HttpStatusCode.BadRequest)
        {
            var reason = await result.Content.ReadAsStringAsync();
            _logger.LogError(new Exception(reason), $"Could not update course with id: {courseId}");
        }

        result.EnsureSuccessStatusCode();
    }

    public async Task<bool> isAccess(int userId, int courseId)
    {
        var url = $"/api/Courses/isAccess/{userId}/{courseId}";

        // The body must be a JSON boolean (true or false); anything else makes deserialization
        // throw.
        return await _httpClient.GetFromJsonAsync<bool>(url);
    }
}

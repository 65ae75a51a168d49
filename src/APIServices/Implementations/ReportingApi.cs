/*
 * Reads analytics and gradebook rows for a group and course from the reporting endpoints.
 * GetUserCourseDetails chooses one of four analytics queries by which optional id is non-zero.
 */
using APIServices.Interfaces;
using Marvin.Models.Dtos;
using System.Collections.Generic;
using System.Net.Http.Json;

namespace APIServices.Implementations;
public class ReportingApi : IReportingApi
{
    private readonly HttpClient _httpClient;
    private readonly string baseApi = "api/Reporting";

    public ReportingApi(HttpClient httpClient)
    {
        _httpClient = httpClient;
    }

    /// <summary>
    /// Zero means unset, and the first non-zero id wins in the order node, quiz, module: nodeId 0,
    /// quizId 5, moduleId 3 requests userCourseQuizDetails and ignores the module. All three zero
    /// falls back to course-level details.
    /// </summary>
    public async Task<List<UserCourseDetail>?> GetUserCourseDetails(int groupId, int courseId, int nodeId, int quizId, int moduleId)
    {
        var url = baseApi;

        if (nodeId != 0)
        {
            url = url + $"/analytics/userCourseNodeDetails?groupId={groupId}&courseId={courseId}&nodeId={nodeId}";
        }
        else if (quizId != 0)
        {
            url = url + $"/analytics/userCourseQuizDetails?groupId={groupId}&courseId={courseId}&quizId={quizId}";
        }
        else if (moduleId != 0)
        {
            // The module id goes out under the query name moduleNodeId.
            url = url + $"/analytics/userCourseModuleDetails?groupId={groupId}&courseId={courseId}&moduleNodeId={moduleId}";
        }
        else
        {
            url = url + $"/analytics/userCourseDetails?groupId={groupId}&courseId={courseId}";
        }

        return await _httpClient.GetFromJsonAsync<List<UserCourseDetail>?>(url);
    }

    public async Task<List<UserQuizEngagementResult>?> GetUserQuizEngagementsSp(int groupId, int courseId)
    {
        // Goes straight to the gradebook query with only group and course; a non-success status
        // throws.
        var url = baseApi + $"/gradebook/userQuizEngagements?groupId={groupId}&courseId={courseId}";

        return await _httpClient.GetFromJsonAsync<List<UserQuizEngagementResult>>(url);
    }
}

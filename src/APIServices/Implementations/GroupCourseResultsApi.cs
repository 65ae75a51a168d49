/*
 * Client for /api/GroupCourseResults that posts feedback and grades and reads quiz results, answer
 * strings and grader lists through one shared HttpClient. Reads throw on a failed status through
 * GetFromJsonAsync, while the one write reports failure as false.
 */
using APIServices.Interfaces;
using Marvin.Models.Dtos;
using Marvin.Models.InputModels;
using Microsoft.Extensions.Logging;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace APIServices.Implementations
{
    public class GroupCourseResultsApi : IGroupCourseResultsApi
    {
        private readonly ILogger<GroupCourseResultsApi> _logger;
        private readonly HttpClient _httpClient;
        private readonly string baseApiUrl = "/api/GroupCourseResults";

        public GroupCourseResultsApi(HttpClient httpClient, ILogger<GroupCourseResultsApi> logger)
        {
            _httpClient = httpClient;
            _logger = logger;
        }

        /// <summary>
        /// This method tries to update feedback and grade
        /// </summary>
        /// <param name="feedback"></param>
        /// <returns>Returns true if the method wass successfull ELSE false with na error message.</returns>
        public async Task<bool> UpdateFeedbackAndGrade(FeedbackInputModel feedback)
        {
            var uri = baseApiUrl + "/UpdateFeedbackAndGrade";
            var result = await _httpClient.PostAsJsonAsync(uri, feedback);
            // A 400 is logged as an invalid model without the response body, and any other status
            // maps straight to its success flag, so no HTTP error status makes this method throw.
            if (result.StatusCode == System.Net.HttpStatusCode.BadRequest)
            {
                _logger.LogError("Model is invalid.");
                return false;
            }
            else
            {
                return result.IsSuccessStatusCode;
            }
        }

        public async Task<List<QuizResultsDto>> GetQuizResults(int groupId, int courseId)
        {
            var uri = $"{baseApiUrl}/GetQuizResults/{groupId}/{courseId}";
            var result = await _httpClient.GetFromJsonAsync<List<QuizResultsDto>>(uri);
            return result;
        }
        public async Task<List<QuestionAnswerStringsDto>> GetQuestionAnswerStrings(int? groupId, int courseId)
        {
            // With no groupId the request names the course only; with one, the group id comes
            // after the course id, so groupId 3 and courseId 7 give /GetQuestionAnswerStrings/7/3,
            // the reverse of the order GetQuizResults uses.
            if (groupId == null)
            {
                var uri2 = $"{baseApiUrl}/GetQuestionAnswerStrings/{courseId}";
                var result2 = await _httpClient.GetFromJsonAsync<List<QuestionAnswerStringsDto>>(uri2);

                return result2;
            }
            var uri = $"{baseApiUrl}/GetQuestionAnswerStrings/{courseId}/{groupId}";
            var result = await _httpClient.GetFromJsonAsync<List<QuestionAnswerStringsDto>>(uri);

            return result;
        }
        public async Task<List<GraderDto>> GetGraderDtos()
        {
            var uri = baseApiUrl + "/GetGraderDtos";
            var result = await _httpClient.GetFromJsonAsync<List<GraderDto>>(uri);
            return result;
        }
    }
}

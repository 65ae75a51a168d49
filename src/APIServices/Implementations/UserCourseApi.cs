/*
 * Client for per-user course endpoints: enrolment, progress, visit timing, engagement surveys,
 * reviews and removal. Most paths start from GetBaseApiPath, which nests the course under the
 * user. Methods returning bool pass their response through ValidateResponse, which logs a 400 body
 * and reports success without throwing. The review and survey posts instead throw on failure, and
 * the GET helpers throw through GetFromJsonAsync. The engagement survey questions are built
 * locally, with no request.
 */
using System.Data.Common;
using System.Net;
using System.Net.Http.Json;
using System.Web;
using APIServices.Interfaces;
using Marvin.Models.Dtos;
using Marvin.Models.InputModels;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;

namespace APIServices.Implementations
{
    public class UserCourseApi : IUserCourseApi
    {
        private readonly HttpClient _httpClient;
        private readonly ILogger<UserCourseApi> _logger;

        public UserCourseApi(HttpClient httpClient, ILogger<UserCourseApi> logger)
        {
            _httpClient = httpClient;
            _logger = logger;
        }

        /// <summary>
        /// Builds api/Users/{userId}/Courses/{courseId}, adding /Content/{contentId} only when a
        /// content id is given; e.g. (5, 12) gives api/Users/5/Courses/12 and (5, 12, 3) gives
        /// api/Users/5/Courses/12/Content/3.
        /// </summary>
        private string GetBaseApiPath(int userId, int courseId, int? contentId = null)
        {
            return "api/Users/" + userId + "/Courses/" + courseId + (contentId == null ? "" : "/Content/" + contentId);
        }

        /// <summary>
        /// Turns a response into a flag for callers that return bool: a 400 has its body logged as
        /// an exception, then any 2xx status yields true and everything else false, with nothing
        /// thrown.
        /// </summary>
        private async Task<bool> ValidateResponse(HttpResponseMessage response)
        {
            if (response.StatusCode == HttpStatusCode.BadRequest)
            {
                var error = await response.Content.ReadAsStringAsync();
                _logger.LogError(new Exception(error), "Could not validate response.");
            }

            if (response.IsSuccessStatusCode)
                return true;

            return false;
        }

        public async Task<UserCourseDto?> GetRegisteredCourse(int userId, int courseId, int? groupId = null)
        {
            // A null groupId interpolates as nothing, leaving a trailing slash, e.g.
            // api/Users/5/Courses/12/.
            var request = $"api/Users/{userId}/Courses/{courseId}/{groupId}";
            return await _httpClient.GetFromJsonAsync<UserCourseDto>(request);
        }

        public async Task UpdateLastLoginDate(int userId)
        {
            string path = $"api/Users/UpdateLastLoginDate/{userId}";
            // The response is neither checked nor read, so a failed update goes unnoticed by the
            // caller.
            await _httpClient.GetAsync(path);
        }

        public async Task<List<UserCourseDto>?> GetRegisteredCourses(int userId)
        {
            // Requests the same path as GetAllUserCourse below.
            var request = $"api/Users/{userId}/Courses";
            return await _httpClient.GetFromJsonAsync<List<UserCourseDto>?>(request);
        }

        public async Task<List<UserCourseDto>?> GetAllUserCourse(int userId)
        {
            string request = $"api/Users/{userId}/Courses";
            return await _httpClient.GetFromJsonAsync<List<UserCourseDto>?>(request);
        }

        public async Task<(bool isAllowed, string reason)> GetUserAllowedAccess(int userId, int courseId, int? groupId)
        {
            try
            {
                var request = $"api/Users/{userId}/Courses/{courseId}/AllowedAccess2/{groupId}";
                var response =  await _httpClient.GetFromJsonAsync<string>(request);
                return (response == "", response);
            }
            catch (Exception e)
            {
                // The exception is written to the console and rethrown unchanged, so callers still
                // see it.
                Console.WriteLine(e);
                throw;
            }
            
        }

        public async Task<List<int>?> GetVisitedContent(int userId, int courseId)
        {
            var path = GetBaseApiPath(userId, courseId) + "/VisitedContent";
            HttpResponseMessage response = await _httpClient.GetAsync(path);
            // Only a 200 reply is parsed, with Newtonsoft; 204 and every other status, errors
            // included, give null instead of an exception.
            if (response.StatusCode == HttpStatusCode.OK)
            {
                var result = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<List<int>>(result);
            }

            if (response.StatusCode == HttpStatusCode.NoContent)
            {
                return null;
            }

            return null;
        }

        public async Task<int?> GetLastVisitedContent(int userId, int courseId)
        {
            var path = GetBaseApiPath(userId, courseId) + "/LastVisitedNode";
            HttpResponseMessage response = await _httpClient.GetAsync(path);
            // Same status handling as GetVisitedContent, but the body is read as a single integer
            // id.
            if (response.StatusCode == HttpStatusCode.OK)
            {
                var result = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<int>(result);
            }

            if (response.StatusCode == HttpStatusCode.NoContent)
            {
                return null;
            }

            return null;
        }


        /// <summary>
        /// Returns three fixed questions on a 0 to 6 scale with ids 1 to 3, which line up across
        /// both wordings; exactly "en" selects the English text, and any other value, null
        /// included, selects the other set.
        /// </summary>
        public async Task<List<UserEngagementSurveyDto>> GetUserEngagementSurvey(string language)
        {
            List<UserEngagementSurveyDto> questions = new List<UserEngagementSurveyDto>();
            if (language == "en")
            {
                questions.Add(new UserEngagementSurveyDto()
                {
                    Min = 0, Max = 6, Question = "Level of engagement", QuestionAdjective = "engaged",
                    QuestionId = 1
                });
                questions.Add(new UserEngagementSurveyDto()
                {
                    Min = 0, Max = 6, Question = "Level of frustration", QuestionAdjective = "frustrated",
                    QuestionId = 2
                });
                questions.Add(new UserEngagementSurveyDto()
                {
                    Min = 0, Max = 6, Question = "Level of boredom", QuestionAdjective = "bored", QuestionId = 3
                });
            }
            else
            {
                questions.Add(new UserEngagementSurveyDto()
                {
                    Min = 0, Max = 6, Question = "Hversu áhugasöm/samur ertu?", QuestionAdjective = "áhugasöm/samur",
                    QuestionId = 1
                });
                questions.Add(new UserEngagementSurveyDto()
                {
                    Min = 0, Max = 6, Question = "Hversu pirruð/aður ertu?", QuestionAdjective = "pirruð/aður",
                    QuestionId = 2
                });
                questions.Add(new UserEngagementSurveyDto()
                {
                    Min = 0, Max = 6, Question = "Hversu leið/ur ertu?", QuestionAdjective = "leið/ur", QuestionId = 3
                });
            }

            // Task.Delay(0) completes at once; the await only gives the method an awaited step to
            // keep its async Task signature.
            await Task.Delay(0);
            return questions;
        }

        public async Task<CourseReviewDto?> GetUserReview(int userId, int courseId, int? groupId)
        {
            // The group id follows /feedback/, so with groupId 7 the path is
            // api/Users/5/Courses/12/feedback/7, and with null it ends in /feedback/.
            var result = await _httpClient.GetFromJsonAsync<CourseReviewDto>(GetBaseApiPath(userId, courseId) + "/feedback/" + groupId);
            return result;
        }

        public async Task<bool> RegisterForCourse(int userId, int courseId, int? groupId = null)
        {
            var path = GetBaseApiPath(userId, courseId);
            // EnrollStart is stamped with the client's local time, not UTC.
            var response =
                await _httpClient.PostAsJsonAsync(path,
                    new UserCoursesInputModel() { EnrollStart = DateTime.Now, GroupId = groupId });
            return await ValidateResponse(response);
        }

        public async Task<bool> SetVisitDuration(UserNodeVisitInputModel visit)
        {
            // Every segment comes from the visit itself, e.g.
            // api/Users/5/Courses/12/Node/3/Content/4/Variant/1/VisitDuration, and the same object
            // is sent as the body.
            var path =
                $"api/Users/{visit.UserId}/Courses/{visit.CourseId}/Node/{visit.NodeId}/Content/{visit.ContentId}/Variant/{visit.VariantId}/VisitDuration";
            
            var response = await _httpClient.PostAsJsonAsync(path, visit);
            
            return await ValidateResponse(response);
        }

        public async Task<bool> SubmitAreaOfInterestEvents(List<AreaOfInterestEventInputModel> aoiEvents)
        {
            // Zeros for all three ids give the fixed path
            // api/Users/0/Courses/0/Content/0/AoiEvents, whatever the events contain.
            var path = GetBaseApiPath(0, 0, 0) + "/AoiEvents";
            var response = await _httpClient.PostAsJsonAsync(path, aoiEvents);
            return await ValidateResponse(response);
        }

        public async Task PostUserEngagementResults(int userId, int courseId,
            List<UserEngagementResultsInputModel> answers)
        {
            var path = GetBaseApiPath(userId, courseId) + "/UserEngagementSurveyResults";
            var result = await _httpClient.PostAsJsonAsync(path, answers);
            // A 400 body is logged with the course and user ids before EnsureSuccessStatusCode
            // throws for any non-success status.
            if (result.StatusCode == HttpStatusCode.BadRequest)
            {
                string error = await result.Content.ReadAsStringAsync();
                _logger.LogError(new Exception(error), "Could not post questionnaire answers to course with id: " + courseId + " by user with id: " + userId);
            }

            result.EnsureSuccessStatusCode();
        }

        public async Task PostUserReview(int userId, int courseId, int? groupId, CourseReview Review)
        {
            string path;
            // With a group the id sits before /feedback (api/Users/5/Courses/12/7/feedback), the
            // reverse of the order GetUserReview reads from; without one the path ends at
            // /feedback.
            if (groupId != null)
            {
                path = GetBaseApiPath(userId, courseId) + $"/{groupId}/feedback";
            }
            else
            {
                path = GetBaseApiPath(userId, courseId) + $"/feedback";
            }
            // The review is sent with PUT; a 400 body is logged and any failure then throws.
            var result = await _httpClient.PutAsJsonAsync(path, Review);
            if (result.StatusCode == HttpStatusCode.BadRequest)
            {
                string error = await result.Content.ReadAsStringAsync();
                _logger.LogError(new Exception(error), "Could not post user review to course with id: " + courseId + " by user with id: " + userId);
            }

            result.EnsureSuccessStatusCode();
        }

        public async Task<bool> DeleteUserCourse(int userId, int courseId, int? groupID = null)
        {
            // Mirrors the GetRegisteredCourse path, so a null group leaves a trailing slash; the
            // result is a flag from ValidateResponse.
            string request = $"api/Users/{userId}/Courses/{courseId}/{groupID}";
            var response = await _httpClient.DeleteAsync(request);

            return await ValidateResponse(response);
        }
    }
}

/*
 * HTTP client for a course's content tree, its per-language content items, comments and chatbot
 * questions. Every method builds one route under api/Courses or api/Users, sends a single request
 * through the injected HttpClient and maps the JSON reply. Read methods that return node sets turn
 * the server's list into a dictionary keyed by CourseNodeId, and AddCourseNodes turns such a
 * dictionary back into a list before posting. Writes log a 400 reply's body through a Serilog
 * logger tagged with this class and then call EnsureSuccessStatusCode, so failures still surface
 * as exceptions; the two delete methods instead return false on a 400.
 */
using Marvin.Models.Dtos;
using Marvin.Models.InputModels;
using System.Net;
using System.Net.Http.Json;
using APIServices.Interfaces;
using Marvin.Models.Constants;
using Serilog;

namespace APIServices.Implementations
{
    public class CourseNodeApi : ICourseNodeApi
    {
        private readonly HttpClient _httpClient;
        /// <summary>
        /// Taken from Serilog's static Log, so it writes wherever the global logger is configured
        /// and tags each event with this class as SourceContext; it is not injected like the
        /// HttpClient.
        /// </summary>
        private readonly ILogger _logger = Log.ForContext<CourseNodeApi>();
        public CourseNodeApi(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        /// <summary>
        /// Keys are dropped; the list order is the dictionary's enumeration order, which Dictionary
        /// does not define.
        /// </summary>
        private List<CourseNodeDto> dict2list(Dictionary<int, CourseNodeDto> ContentDict) {
            return ContentDict.Select(x => x.Value).ToList();
        }

        public async Task<CourseNodeDto> GetCourseNode(int courseId, int nodeId)
        {
            var url = $"/api/Courses/{courseId}/Content/{nodeId}";
            // GetFromJsonAsync throws HttpRequestException on a non-success status, so a failed
            // lookup surfaces as an exception; a JSON null body returns null.
            return await _httpClient.GetFromJsonAsync<CourseNodeDto>(url);
        }

        public async Task<List<ModuleDropDownDto>> GetModulesForCourse(int courseId)
        {
            var url = $"/api/Courses/{courseId}/Content/GetModulesForCourse";
            return await _httpClient.GetFromJsonAsync<List<ModuleDropDownDto>>(url);
        }

        public async Task<List<QuizDropDownDto>> GetQuizsForCourse(int courseId)
        {
            var url = $"/api/Courses/{courseId}/Content/GetQuizsForCourse";
            return await _httpClient.GetFromJsonAsync<List<QuizDropDownDto>>(url);
        }

        public async Task<List<NodeDropDownDto>> GetNodesForCourse(int courseId)
        {
            var url = $"/api/Courses/{courseId}/Content/GetNodesForCourse";
            return await _httpClient.GetFromJsonAsync<List<NodeDropDownDto>>(url);

          
        }

        public async Task<Dictionary<int, CourseNodeDto>> GetAllCourseNodes(int courseId)
        {
            var url = $"/api/Courses/{courseId}/Content";
            // GetFromJsonAsync throws on any non-success status, so the empty-dictionary fallback
            // below covers only a null body, not an error.
            var resultList = await _httpClient.GetFromJsonAsync<List<CourseNodeDto>>(url);

            // ToDictionary throws ArgumentException if two nodes share a CourseNodeId; a JSON null
            // body leaves resultList null, which the next line turns into an empty dictionary.
            var result = resultList?.ToDictionary(x => x.CourseNodeId);

            return result ?? new Dictionary<int, CourseNodeDto>();

        }

        public async Task<Dictionary<int, CourseNodeDto>> GetAllCourseNodes(int courseId, string language)
        {
            // The language string is placed in the path as given, without escaping.
            var url = $"/api/Courses/{courseId}/Content/{language}";
            var resultList = await _httpClient.GetFromJsonAsync<List<CourseNodeDto>>(url);

            var result = resultList?.ToDictionary(x => x.CourseNodeId);

            return result ?? new Dictionary<int, CourseNodeDto>();
        }

        public async Task<Dictionary<int, CourseNodeDto>> GetPublishedCourseNodes(int courseId)
        {
            var url = $"/api/Courses/{courseId}/Content/Published";
            var resultList = await _httpClient.GetFromJsonAsync<List<CourseNodeDto>>(url);

            var result = resultList?.ToDictionary(x => x.CourseNodeId);

            return result ?? new Dictionary<int, CourseNodeDto>();
        }

        public async Task<Dictionary<int, CourseNodeDto>> GetPublishedCourseNodes(int courseId, string language)
        {
            var url = $"/api/Courses/{courseId}/Content/Published/{language}";
            var resultList = await _httpClient.GetFromJsonAsync<List<CourseNodeDto>>(url);

            var result = resultList?.ToDictionary(x => x.CourseNodeId);

            return result ?? new Dictionary<int, CourseNodeDto>();
        }

        public async Task<List<CourseCommentsDto>> GetCourseComment(int courseId, int userId, int nodeId, int contentId) 
        {
            try
            {
                // The comments are scoped by user, course, node and content id, in that route
                // order.
                var url = $"/api/Users/{userId}/Courses/{courseId}/{nodeId}/{contentId}/GetCourseComments";
                var result  = await _httpClient.GetFromJsonAsync<List<CourseCommentsDto>>(url);
                // A JSON null body becomes an empty list, so callers can iterate without a null
                // check.
                return result ?? new List<CourseCommentsDto>();
            }
            catch (Exception e)
            {
                // Errors, including a non-success status thrown by GetFromJsonAsync, are printed
                // to the console and rethrown unchanged.
                Console.WriteLine(e);
                throw;
            }
        }

        public async Task<CourseNodeDto> AddCourseNode(int courseId, CourseNodeInputModel node)
        {
            var url = $"/api/Courses/{courseId}/Content";
            var result =
                await _httpClient.PostAsJsonAsync(url, node);
            // The 400 body holds the server's reason; it is logged here because the exception
            // thrown below does not include it.
            if (result.StatusCode == HttpStatusCode.BadRequest)
            {
                var reason = await result.Content.ReadAsStringAsync();
                _logger.Error(new Exception(reason),$"Could not add course node to course id: {courseId}");
            }

            result.EnsureSuccessStatusCode();
            var returnedModel = await result.Content.ReadFromJsonAsync<CourseNodeDto>();
            return returnedModel;
        }
        public async Task AddCourseNodes(int CourseId, Dictionary<int, CourseNodeDto> ContentDict) {
            var url = $"/api/Courses/{CourseId}/Content/plural";

            // Only the dictionary's values are sent, as a JSON array; the keys are not part of the
            // request.
            var courseNodes = dict2list(ContentDict);

            var result =
                await _httpClient.PostAsJsonAsync(url, courseNodes);
            if (result.StatusCode == HttpStatusCode.BadRequest)
            {
                var reason = await result.Content.ReadAsStringAsync();
                _logger.Error(new Exception(reason),$"Could not add course contents to course with id: {CourseId}");
            }

            // On failure a fixed message goes to the console before the HttpRequestException from
            // EnsureSuccessStatusCode is rethrown; success returns nothing, since the reply body
            // is not read.
            try
            {
                result.EnsureSuccessStatusCode();
            }
            catch (Exception e)
            {
                Console.WriteLine("error occurred");
                throw;
            }
        }

        public async Task<ContentDto> AddCourseNodeContent(int courseId, int nodeId,string lang, ContentInputModel content)
        {
            // The content is posted under the given lang route segment, inserted as given without
            // escaping.
            var url = $"/api/Courses/{courseId}/Content/Node/{nodeId}/Content/{lang}";
            var result =
               await _httpClient.PostAsJsonAsync(url, content);
            if (result.StatusCode == HttpStatusCode.BadRequest)
            {
                var reason = await result.Content.ReadAsStringAsync();
                _logger.Error(new Exception(reason),$"Could not add for node id {nodeId} and course id {courseId}");
            }

            result.EnsureSuccessStatusCode();
            var returnedModel = await result.Content.ReadFromJsonAsync<ContentDto>();
            return returnedModel;
        }
        

        public async Task AddCourseComment(CourseCommentInputModel comment)
        {
            // The user id in the route comes from the comment itself, so UserId must be set before
            // the call.
            var url = $"/api/Users/{comment.UserId}/Courses/AddComment";
            var result = await _httpClient.PostAsJsonAsync(url,comment);

            if (result.StatusCode == HttpStatusCode.BadRequest)
            {
                var reason = await result.Content.ReadAsStringAsync();
                // Unlike the other calls, this one uses a message template, so Serilog records
                // NodeId as a structured CommentNodeId property rather than baking it into the
                // text.
                _logger.Error(new Exception(reason),"Could not add comment for node id {CommentNodeId}",comment.NodeId);
            }
            try
            {
                result.EnsureSuccessStatusCode();
            }
            catch (Exception e)
            {
                Console.WriteLine("error occurred");
                throw;
            }
        }


        public async Task AddUserChatBotQuestion(ChatBotQuestionInputModel chatBotQuestionInput)
        {
            // Routed by the input's own UserId, like AddCourseComment; the reply body is ignored.
            var url = $"/api/Users/{chatBotQuestionInput.UserId}/Courses/AddUserChatBotQuestion";
            var result = await _httpClient.PostAsJsonAsync(url, chatBotQuestionInput);

            if (result.StatusCode == HttpStatusCode.BadRequest)
            {
                var reason = await result.Content.ReadAsStringAsync();
                _logger.Error(new Exception(reason), $"Could not add comment for node id {chatBotQuestionInput.CourseNodeId}");
            }
            try
            {
                result.EnsureSuccessStatusCode();
            }
            catch (Exception e)
            {
                Console.WriteLine("error occurred");
                throw;
            }
        }

        public async Task<List<CourseNodeDto>> ImportCourseContentsFromJson(int courseId, string newCourseJson)
        {
            
            var url = $"/api/Courses/{courseId}/Content/import";
            var result =
                await _httpClient.PostAsJsonAsync(url, newCourseJson);
            if (result.StatusCode == HttpStatusCode.BadRequest)
            {
                var reason = await result.Content.ReadAsStringAsync();
                _logger.Error(new Exception(reason),$"Could not add course contents from json to course with id: {courseId}");
            }

            result.EnsureSuccessStatusCode();
            // The reply is returned as a plain list of nodes, not keyed by CourseNodeId like
            // GetAllCourseNodes.
            var returnedModel = await result.Content.ReadFromJsonAsync<List<CourseNodeDto>>();
            return returnedModel;
        }

        public async Task<CourseNodeDto> EditCourseNode(int courseId, int nodeId, CourseNodeInputModel node)
        {
            var url = $"/api/Courses/{courseId}/Content/Node/{nodeId}";
            var result =
                await _httpClient.PutAsJsonAsync(url, node);
            if (result.StatusCode == HttpStatusCode.BadRequest)
            {
                var reason = await result.Content.ReadAsStringAsync();
                _logger.Error(new Exception(reason),$"Could not edit node with id: {nodeId}");
            }

            result.EnsureSuccessStatusCode();
            var returnedModel = await result.Content.ReadFromJsonAsync<CourseNodeDto>();
            return returnedModel;
        }

        public async Task<ContentDto> EditCourseNodeContent(int courseId, int nodeId, int contentId, ContentInputModel content)
        {
            // The route addresses content by its id, whereas AddCourseNodeContent addresses it by
            // language.
            var url = $"/api/Courses/{courseId}/Content/Node/{nodeId}/Content/{contentId}";
            var result =
                await _httpClient.PutAsJsonAsync(url, content);
            if (result.StatusCode == HttpStatusCode.BadRequest)
            {
                var reason = await result.Content.ReadAsStringAsync();
                _logger.Error(new Exception(reason),$"Could not edit content id {contentId} in node id {nodeId} and course id {courseId}");
            }

            result.EnsureSuccessStatusCode();
            var returnedModel = await result.Content.ReadFromJsonAsync<ContentDto>();
            return returnedModel;
        }

        public async Task RearrangeCourseNodes(int courseId, Dictionary<int,CourseNodeInputModel> courseNodes)
        {
            var url = $"api/Courses/{courseId}/Content/Rearrange";
            // System.Text.Json writes the int keys as property names, so a dictionary holding key
            // 5 is sent as {"5": {...}}.
            var result =
                await _httpClient.PutAsJsonAsync(url, courseNodes);
            if (result.StatusCode == HttpStatusCode.BadRequest)
            {
                var reason = await result.Content.ReadAsStringAsync();
                _logger.Error(new Exception(reason),$"Could not rearrange tree in course id: {courseId}");
            }

            result.EnsureSuccessStatusCode();
        }
        public async Task MoveCourseNode(int courseId, int nodeId, CourseNodeInputModel node)
        {
            // Single-node counterpart of RearrangeCourseNodes, sending one input model for nodeId.
            var url = $"api/Courses/{courseId}/Content/Move/{nodeId}";
            var result =
                await _httpClient.PutAsJsonAsync(url, node);
            if (result.StatusCode == HttpStatusCode.BadRequest)
            {
                var reason = await result.Content.ReadAsStringAsync();
                _logger.Error(new Exception(reason),$"Could not move node id {nodeId} in course id {courseId}");
            }

            result.EnsureSuccessStatusCode();
        }


        public async Task<bool> DeleteCourseNode(int courseId, int nodeId)
        {
            var url = $"/api/Courses/{courseId}/Content/{nodeId}";
            var result = await _httpClient.DeleteAsync(url);
            // A 400 is logged and reported as false instead of thrown; any other non-success
            // status still throws below, and success returns true.
            if (result.StatusCode == HttpStatusCode.BadRequest)
            {
                var reason = await result.Content.ReadAsStringAsync();
                _logger.Error(new Exception(reason),$"Could not delete node with id: {nodeId} from course with id: {courseId}");
                return false;
            }

            result.EnsureSuccessStatusCode();
            return true;
        }

        public async Task<bool> DeleteCourseNodeContent(int courseId, int nodeId, int contentId)
        {
            // This route has no Node segment, unlike the add and edit content routes.
            var url = $"/api/Courses/{courseId}/Content/{nodeId}/Content/{contentId}";
            var result = await _httpClient.DeleteAsync(url);
            if (result.StatusCode == HttpStatusCode.BadRequest)
            {
                var reason = await result.Content.ReadAsStringAsync();
                _logger.Error(new Exception(reason),$"Could not delete content with id: {contentId} from node {nodeId} in course with id: {courseId}");
                // Same contract as DeleteCourseNode: false on a 400, exception on other failures.
                return false;
            }

            result.EnsureSuccessStatusCode();
            return true;
        }

       
    }
}

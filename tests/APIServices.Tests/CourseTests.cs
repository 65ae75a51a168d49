/*
 * Checks that the course-side API clients turn each call into the expected HTTP method, path and
 * JSON body, and read the replies back into results. Each test builds a client over the recording
 * handler's HttpClient, sets the reply text or status on the handler, makes the call, and then
 * asserts on the request that went out. The reply and status stay as set until a test changes
 * them, so later calls in one test reuse earlier answers. Error statuses decide which calls are
 * expected to throw HttpRequestException and which return false or null.
 */
using System.Net;
using APIServices.Implementations;
using APIServices.Interfaces;
using APIServices.Models;
using Marvin.Models.Constants;
using Marvin.Models.Dtos;
using Marvin.Models.InputModels;
using Microsoft.Extensions.Logging.Abstractions;
using Xunit;

namespace APIServices.Tests;

public class CourseTests
{
    /// <summary>
    /// xUnit creates a new instance of this class for each test, so every test gets its own handler
    /// and sees no replies, statuses or requests left by another.
    /// </summary>
    private readonly RecordingHandler _api = new();

    [Fact]
    public async Task CrudServiceApi_GetsSavesUpdatesAndDeletesUnderTheUri()
    {
        var crud = new CrudServiceApi<CourseUser>(_api.Client());
        _api.Answer = "[{\"userId\":3}]";
        // The uri is used exactly as given, trailing slash kept, and the JSON array reply becomes
        // a list whose first item has userId 3.
        Assert.Equal(3, (await crud.GetAllAsync("api/CourseUser/"))[0].UserId);
        _api.Sent("GET", "/api/CourseUser/");
        _api.Answer = "{\"userId\":4}";
        // The id is appended straight after the uri, so "api/CourseUser/" and 4 give
        // /api/CourseUser/4.
        Assert.Equal(4, (await crud.GetByIdAsync("api/CourseUser/", 4)).UserId);
        _api.Sent("GET", "/api/CourseUser/4");
        // The reply is still {"userId":4}, so the saved item comes back with id 4 from the reply,
        // not from the "ann" object that was sent.
        Assert.Equal(4, (await crud.SaveAsync("api/CourseUser/", new CourseUser { UserName = "ann" })).UserId);
        _api.Sent("POST", "/api/CourseUser/");
        // Requests[^1] is the latest request; property names go out in camel case, UserName as
        // userName.
        Assert.Contains("\"userName\":\"ann\"", _api.Requests[^1].Body);
        Assert.True(await crud.UpdateAsync("api/CourseUser/", 4, new CourseUser()));
        _api.Sent("PUT", "/api/CourseUser/4");
        // The status stays NotFound for the delete, which then returns false rather than throwing.
        _api.Status = HttpStatusCode.NotFound;
        Assert.False(await crud.DeleteAsync("api/CourseUser/", 4));
        _api.Sent("DELETE", "/api/CourseUser/4");
    }

    [Fact]
    public async Task CourseApi_CallsTheCourseRoutes()
    {
        var courses = new CourseApi(_api.Client(), NullLogger<CourseApi>.Instance);
        Assert.NotNull(await courses.AddCourse(new CourseInputModel()));
        _api.Sent("POST", "/api/Courses", "{}");
        await courses.UpdateCourse(5, new CourseInputModel());
        _api.Sent("PUT", "/api/Courses/5", "{}");
        Assert.NotNull(await courses.GetCourse(5));
        _api.Sent("GET", "/api/Courses/5");
        await courses.DeleteCourse(5);
        _api.Sent("DELETE", "/api/Courses/5");
        // One two-item array reply serves all four list calls below, since the reply is left
        // unchanged between them.
        _api.Answer = "[{},{}]";
        Assert.Equal(2, (await courses.GetCourses()).Count);
        _api.Sent("GET", "/api/Courses");
        Assert.Equal(2, (await courses.GetCoursesForOrganization(8)).Count);
        _api.Sent("GET", "/api/Courses/GetCoursesForOrganization/8");
        Assert.Equal(2, (await courses.GetCourseForGroup(6)).Count);
        _api.Sent("GET", "/api/Courses/GetCourseForGroup/6");
        Assert.Equal(2, (await courses.GetLanguagesList()).Count);
        _api.Sent("GET", "/api/Courses/GetLanguagesList");
        _api.Answer = "true";
        // isAccess keeps its argument order in the route: 7, then 5.
        Assert.True(await courses.isAccess(7, 5));
        _api.Sent("GET", "/api/Courses/isAccess/7/5");
        // The reply is bare text, not a quoted JSON string, and it comes back unchanged, so the
        // culture is read as raw content.
        _api.Answer = "is-IS";
        Assert.Equal("is-IS", await courses.GetDefaultCulture(5));
        _api.Sent("GET", "/api/Courses/GetDefaultCulture/5");
    }

    [Fact]
    public async Task CourseApi_GeneratesCourseNodesAndNodeText()
    {
        var courses = new CourseApi(_api.Client(), NullLogger<CourseApi>.Instance);
        // A one-node tree reply; parentIdValue null maps to a null ParentIdValue.
        _api.Answer = "{\"nodes\":[{\"id\":1,\"text\":\"Light\",\"order\":2,\"title\":\"Plants\",\"parentIdValue\":null}]}";
        var node = (await courses.GenerateCourse("plants"))!.Nodes.Single();
        _api.Sent("GET", "/api/Courses/GenerateCourse/plants");
        // The topic is escaped as a single path segment: spaces become %20, the slash %2F and the
        // question mark %3F, so "and/or" adds no segment and "?" starts no query string.
        await courses.GenerateCourse("plants and/or trees?");
        _api.Sent("GET", "/api/Courses/GenerateCourse/plants%20and%2For%20trees%3F");
        Assert.Equal(("Plants", "Light", 2, null), (node.Title, node.Text, node.Order, node.ParentIdValue));
        _api.Answer = "Green leaves";
        // The enum value goes into the route as its number, so (ContentType)2 gives /2, and the
        // bare-text reply is returned as is.
        Assert.Equal("Green leaves", await courses.GenerateNodeContent("leaves", (ContentType)2));
        _api.Sent("GET", "/api/Courses/GenerateNodeContent/leaves/2");
        // The # becomes %23 so it is not taken as a fragment, and the space becomes %20.
        await courses.GenerateNodeContent("leaves #1", (ContentType)2);
        _api.Sent("GET", "/api/Courses/GenerateNodeContent/leaves%20%231/2");
    }

    [Fact]
    public async Task CourseApi_GenerateNodeContent_GivesNullUnlessOk()
    {
        // Though 204 No Content is a success code, GenerateNodeContent still returns null for it.
        _api.Status = HttpStatusCode.NoContent;
        Assert.Null(await new CourseApi(_api.Client(), NullLogger<CourseApi>.Instance).GenerateNodeContent("leaves", (ContentType)1));
    }

    [Fact]
    public async Task CourseNodeApi_KeysNodesByIdAndEditsTheTree()
    {
        var nodes = new CourseNodeApi(_api.Client());
        // The array reply is turned into a dictionary keyed by each node's courseNodeId, so the
        // keys are 4 and 9 in reply order.
        _api.Answer = "[{\"courseNodeId\":4},{\"courseNodeId\":9}]";
        Assert.Equal(new[] { 4, 9 }, (await nodes.GetAllCourseNodes(3)).Keys);
        _api.Sent("GET", "/api/Courses/3/Content");
        // An optional culture adds one more segment after /Content, here /en; for published nodes
        // it follows /Published.
        Assert.Equal(new[] { 4, 9 }, (await nodes.GetAllCourseNodes(3, "en")).Keys);
        _api.Sent("GET", "/api/Courses/3/Content/en");
        Assert.Equal(new[] { 4, 9 }, (await nodes.GetPublishedCourseNodes(3)).Keys);
        _api.Sent("GET", "/api/Courses/3/Content/Published");
        Assert.Equal(new[] { 4, 9 }, (await nodes.GetPublishedCourseNodes(3, "is")).Keys);
        _api.Sent("GET", "/api/Courses/3/Content/Published/is");
        // The JSON text is posted as a JSON string, so [] goes out quoted as "[]" rather than as
        // an array; the count of 2 comes from the two-item reply that is still set.
        Assert.Equal(2, (await nodes.ImportCourseContentsFromJson(3, "[]")).Count);
        _api.Sent("POST", "/api/Courses/3/Content/import", "\"[]\"");
        Assert.Equal(2, (await nodes.GetModulesForCourse(3)).Count);
        _api.Sent("GET", "/api/Courses/3/Content/GetModulesForCourse");
        Assert.Equal(2, (await nodes.GetQuizsForCourse(3)).Count);
        _api.Sent("GET", "/api/Courses/3/Content/GetQuizsForCourse");
        Assert.Equal(2, (await nodes.GetNodesForCourse(3)).Count);
        _api.Sent("GET", "/api/Courses/3/Content/GetNodesForCourse");
        // Only the dictionary's values are posted, as an array: key 1 is dropped and node 4 is
        // sent.
        await nodes.AddCourseNodes(3, new Dictionary<int, CourseNodeDto> { [1] = new() { CourseNodeId = 4 } });
        _api.Sent("POST", "/api/Courses/3/Content/plural", "[{\"courseNodeId\":4}]");
        // Here the dictionary itself is sent, so key 4 becomes the property name in {"4":{}}.
        await nodes.RearrangeCourseNodes(3, new Dictionary<int, CourseNodeInputModel> { [4] = new() });
        _api.Sent("PUT", "/api/Courses/3/Content/Rearrange", "{\"4\":{}}");

        // A single-object reply now serves each node call below.
        _api.Answer = "{\"courseNodeId\":4}";
        Assert.Equal(4, (await nodes.GetCourseNode(3, 4)).CourseNodeId);
        _api.Sent("GET", "/api/Courses/3/Content/4");
        Assert.Equal(4, (await nodes.AddCourseNode(3, new CourseNodeInputModel())).CourseNodeId);
        _api.Sent("POST", "/api/Courses/3/Content", "{}");
        Assert.Equal(4, (await nodes.EditCourseNode(3, 4, new CourseNodeInputModel())).CourseNodeId);
        _api.Sent("PUT", "/api/Courses/3/Content/Node/4", "{}");
        await nodes.MoveCourseNode(3, 4, new CourseNodeInputModel());
        _api.Sent("PUT", "/api/Courses/3/Content/Move/4", "{}");
        Assert.NotNull(await nodes.AddCourseNodeContent(3, 4, "en", new ContentInputModel()));
        _api.Sent("POST", "/api/Courses/3/Content/Node/4/Content/en", "{}");
        Assert.NotNull(await nodes.EditCourseNodeContent(3, 4, 6, new ContentInputModel()));
        _api.Sent("PUT", "/api/Courses/3/Content/Node/4/Content/6", "{}");
        Assert.True(await nodes.DeleteCourseNodeContent(3, 4, 6));
        // Delete routes leave out the Node segment that EditCourseNode and the content add and
        // edit routes use.
        _api.Sent("DELETE", "/api/Courses/3/Content/4/Content/6");
        Assert.True(await nodes.DeleteCourseNode(3, 4));
        _api.Sent("DELETE", "/api/Courses/3/Content/4");
        _api.Status = HttpStatusCode.BadRequest;
        // With 400 set, AddCourseNodes throws HttpRequestException even for an empty dictionary.
        await Assert.ThrowsAsync<HttpRequestException>(() => nodes.AddCourseNodes(3, new Dictionary<int, CourseNodeDto>()));
    }

    [Fact]
    public async Task CourseNodeApi_CommentsAndChatBotQuestions_ThroughTheInterface()
    {
        // The variable is typed as ICourseNodeApi, so these calls go through the interface's
        // members.
        ICourseNodeApi nodes = new CourseNodeApi(_api.Client());
        _api.Answer = "[{}]";
        // The route order is user, course, node, content: course 3, user 7, node 4 and content 6
        // give /Users/7/Courses/3/4/6.
        Assert.Single(await nodes.GetCourseComment(courseId: 3, userId: 7, nodeId: 4, contentId: 6));
        _api.Sent("GET", "/api/Users/7/Courses/3/4/6/GetCourseComments");
        // The user id in the route is taken from the model, and the body carries both ids in camel
        // case.
        await nodes.AddCourseComment(new CourseCommentInputModel { UserId = 7, NodeId = 4 });
        _api.Sent("POST", "/api/Users/7/Courses/AddComment", "{\"userId\":7,\"nodeId\":4}");
        await nodes.AddUserChatBotQuestion(new ChatBotQuestionInputModel { UserId = 7, CourseNodeId = 4 });
        _api.Sent("POST", "/api/Users/7/Courses/AddUserChatBotQuestion", "{\"userId\":7,\"courseNodeId\":4}");
        _api.Status = HttpStatusCode.BadRequest;
        // On 400 both posts throw, even with the ids left at zero.
        await Assert.ThrowsAsync<HttpRequestException>(() => nodes.AddCourseComment(new CourseCommentInputModel()));
        await Assert.ThrowsAsync<HttpRequestException>(() => nodes.AddUserChatBotQuestion(new ChatBotQuestionInputModel()));
    }

    [Fact]
    public async Task CourseUsersApi_AddsListsAndDeletesCourseUsers()
    {
        var courseUsers = new CourseUsersApi(_api.Client(), NullLogger<CourseUsersApi>.Instance);
        // The two ids go in the body, userId before courseId, not in the route.
        Assert.True(await courseUsers.AddUserToCourse(courseId: 3, userId: 7));
        _api.Sent("POST", "/api/CourseUsers");
        Assert.Contains("\"userId\":7,\"courseId\":3", _api.Requests[^1].Body);
        // The delete route reverses the argument order: courseId 3 and userId 7 give /7/3.
        Assert.True(await courseUsers.DeleteUserFromCourse(courseId: 3, userId: 7));
        _api.Sent("DELETE", "/api/CourseUsers/7/3");
        _api.Answer = "[{},{}]";
        Assert.Equal(2, (await courseUsers.GetAllCourseUsers()).Count);
        _api.Sent("GET", "/api/CourseUsers");
        Assert.Equal(2, (await courseUsers.GetCourseUsersForOrganization(8)).Count);
        _api.Sent("GET", "/api/CourseUsers/GetCourseUsersForOrganization/8");
        // The language reply is bare text and is returned as is.
        _api.Answer = "is";
        Assert.Equal("is", await courseUsers.GetUserLang(7, 3, 2));
        _api.Sent("GET", "/api/CourseUsers/GetUserLang/7/3/2");
    }
}

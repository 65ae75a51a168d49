/*
 * Drives the user, user-course and user-info cache clients through a RecordingHandler, checking
 * the route, verb and body each call sends and how each method turns the canned answer or a
 * failing status into a result. Failure handling differs by method: some throw
 * HttpRequestException, others return false or null, so each test sets Status late and checks the
 * matching outcome. UserInfoCache is checked for reusing its first fetch by counting requests on
 * the shared handler until UpdateUserInfo fetches again.
 */
using System.Net;
using APIServices.Implementations;
using Marvin.Models.Dtos;
using Marvin.Models.InputModels;
using Microsoft.Extensions.Logging.Abstractions;
using Xunit;

namespace APIServices.Tests;

public class UserTests
{
    /// <summary>
    /// Fresh for each test, since xUnit builds a new class instance per test.
    /// </summary>
    private readonly RecordingHandler _api = new();

    /// <summary>
    /// Builds a new client over the same handler, so all calls in a test land in one request list.
    /// </summary>
    private UserCourseApi UserCourses() => new(_api.Client(), NullLogger<UserCourseApi>.Instance);

    [Fact]
    public async Task UserApi_CallsTheUserRoutes()
    {
        var users = new UserApi(_api.Client());
        // Every call here that returns one user reads userID from this answer.
        _api.Answer = "{\"userID\":12}";
        Assert.Equal(12, (await users.AddUser(new RegisterParameters())).UserID);
        _api.Sent("POST", "/api/Users", "{}");
        Assert.Equal(12, (await users.GetCurrentUser())!.UserID);
        _api.Sent("GET", "/api/Users/CurrentUser");
        Assert.Equal(12, (await users.GetUser("ann@marvin.is"))!.UserID);
        _api.Sent("GET", "/api/Users/User/ann@marvin.is");
        Assert.Equal(12, (await users.GetUserById(12))!.UserID);
        _api.Sent("GET", "/api/Users/UserId/12");
        await users.EditUser(12, new UserInputModel());
        _api.Sent("PUT", "/api/Users/User/12", "{}");
        await users.UpdateLMSUserAccess(new UserInfoDto { UserID = 12 });
        // The route id comes from the DTO's UserID, and only that property appears in the posted
        // body.
        _api.Sent("PUT", "/api/Users/Access/12", "{\"userID\":12}");
        _api.Answer = "[{},{}]";
        Assert.Equal(2, (await users.GetAllUsers())!.Count);
        _api.Sent("GET", "/api/Users/AllUsers");
        Assert.Equal(2, (await users.GetAllUsersForOrganization(8)).Count);
        _api.Sent("GET", "/api/Users/AllUsersForOrganization/8");
        Assert.Equal(2, (await users.GetUsersAllowedAccess())!.Count);
        _api.Sent("GET", "/api/Users/UsersAllowedAccess");
        _api.Answer = "8";
        Assert.Equal(8, await users.GetOrganizationIdForUser(12));
        _api.Sent("GET", "/api/Users/GetOrganizationIdForUser/12");
        // DeleteUser uses GET and returns the answer text; a 404 then makes it throw.
        _api.Answer = "deleted";
        Assert.Equal("deleted", await users.DeleteUser(12));
        _api.Sent("GET", "/api/Users/DeleteUser/12");
        _api.Status = HttpStatusCode.NotFound;
        await Assert.ThrowsAsync<HttpRequestException>(() => users.DeleteUser(12));
    }

    [Fact]
    public async Task UserApi_StartsSessionsAndKeepsBadgesAndDetails()
    {
        var users = new UserApi(_api.Client());
        Assert.NotNull(await users.StartSession(12, new UserSessionInputModel()));
        _api.Sent("POST", "/api/Users/StartSession/12", "{}");
        await users.AddUserBadge(new UserBadgeInputModel());
        _api.Sent("POST", "/api/Users/UserBadge", "{}");
        await users.AddOrUpdateUserDetails(new UserDetailsInputModel());
        _api.Sent("POST", "/api/Users/UserDetails", "{}");
        Assert.NotNull(await users.GetUserDetails(12));
        _api.Sent("GET", "/api/Users/12/UserDetails");
        _api.Answer = "[{}]";
        Assert.Single(await users.GetUserBadges(12));
        _api.Sent("GET", "/api/Users/12/UserBadge");
        // Answer is reset to an object so the failures below come only from the 400 status, not
        // from reading the earlier array.
        _api.Status = HttpStatusCode.BadRequest;
        _api.Answer = "{}";
        await Assert.ThrowsAsync<HttpRequestException>(() => users.AddUserBadge(new UserBadgeInputModel()));
        await Assert.ThrowsAsync<HttpRequestException>(() => users.AddOrUpdateUserDetails(new UserDetailsInputModel()));
        await Assert.ThrowsAsync<HttpRequestException>(() => users.StartSession(12, new UserSessionInputModel()));
    }

    [Fact]
    public async Task UserInfoCache_AsksOnceUntilUpdatedAndKeepsTheSession()
    {
        // The cache wraps a UserApi over the same handler, so the handler's request count shows
        // how often the cache went to the API.
        var cache = new UserInfoCache(new UserApi(_api.Client()));
        _api.Answer = "{\"userID\":12}";
        Assert.Equal(12, (await cache.GetUserInfo()).UserID);
        _api.Answer = "{\"userID\":13}";
        // The answer changed to 13, yet the cached 12 comes back and only one request was made.
        Assert.Equal(12, (await cache.GetUserInfo()).UserID);
        Assert.Single(_api.Requests);
        // UpdateUserInfo fetches again and replaces the cached user, so the next GetUserInfo gives
        // 13 with two requests in total.
        Assert.Equal(13, (await cache.UpdateUserInfo()).UserID);
        Assert.Equal(13, (await cache.GetUserInfo()).UserID);
        Assert.Equal(2, _api.Requests.Count);
        await cache.StartSession(12, new UserSessionInputModel());
        _api.Sent("POST", "/api/Users/StartSession/12");
        // The session started through the cache is kept on it.
        Assert.NotNull(cache.UserSession);
    }

    [Fact]
    public async Task UserCourseApi_RegistersListsAndDeletesUserCourses()
    {
        var userCourses = UserCourses();
        Assert.True(await userCourses.RegisterForCourse(7, 3, 2));
        _api.Sent("POST", "/api/Users/7/Courses/3");
        // The group id travels in the body, not the route.
        Assert.Contains("\"groupId\":2", _api.Requests[^1].Body);
        Assert.NotNull(await userCourses.GetRegisteredCourse(7, 3, 2));
        _api.Sent("GET", "/api/Users/7/Courses/3/2");
        Assert.True(await userCourses.DeleteUserCourse(7, 3, 2));
        _api.Sent("DELETE", "/api/Users/7/Courses/3/2");
        await userCourses.UpdateLastLoginDate(7);
        _api.Sent("GET", "/api/Users/UpdateLastLoginDate/7");
        _api.Answer = "[{},{}]";
        Assert.Equal(2, (await userCourses.GetRegisteredCourses(7))!.Count);
        _api.Sent("GET", "/api/Users/7/Courses");
        Assert.Equal(2, (await userCourses.GetAllUserCourse(7))!.Count);
        _api.Status = HttpStatusCode.BadRequest;
        // With the group argument left out the call still posts, and a 400 gives false instead of
        // an exception.
        Assert.False(await userCourses.RegisterForCourse(7, 3));
    }

    [Fact]
    public async Task UserCourseApi_GetUserAllowedAccess_EmptyReasonMeansAllowed()
    {
        // An empty reason string means access is allowed; a non-empty one means denied and comes
        // back as the reason. A null group leaves the route ending in a slash.
        _api.Answer = "\"\"";
        Assert.Equal((true, ""), await UserCourses().GetUserAllowedAccess(7, 3, 2));
        _api.Sent("GET", "/api/Users/7/Courses/3/AllowedAccess2/2");
        _api.Answer = "\"Course is closed\"";
        Assert.Equal((false, "Course is closed"), await UserCourses().GetUserAllowedAccess(7, 3, null));
        _api.Sent("GET", "/api/Users/7/Courses/3/AllowedAccess2/");
    }

    [Fact]
    public async Task UserCourseApi_TracksVisitsAndAreaOfInterestEvents()
    {
        var userCourses = UserCourses();
        _api.Answer = "5";
        Assert.Equal(5, await userCourses.GetLastVisitedContent(7, 3));
        _api.Sent("GET", "/api/Users/7/Courses/3/LastVisitedNode");
        var visit = new UserNodeVisitInputModel { UserId = 7, CourseId = 3, NodeId = 4, ContentId = 6, VariantId = 1 };
        Assert.True(await userCourses.SetVisitDuration(visit));
        // The visit route is built from the model's user, course, node, content and variant ids.
        _api.Sent("POST", "/api/Users/7/Courses/3/Node/4/Content/6/Variant/1/VisitDuration");
        Assert.True(await userCourses.SubmitAreaOfInterestEvents(new List<AreaOfInterestEventInputModel> { new() }));
        // With one default event the route carries 0 for user, course and content.
        _api.Sent("POST", "/api/Users/0/Courses/0/Content/0/AoiEvents", "[{}]");
        _api.Status = HttpStatusCode.NoContent;
        // A 204 gives null rather than a number.
        Assert.Null(await userCourses.GetLastVisitedContent(7, 3));
    }

    [Fact]
    public async Task UserCourseApi_GetVisitedContent_ReadsOkAndGivesNullOnNoContent()
    {
        _api.Answer = "[4,9]";
        Assert.Equal(new List<int> { 4, 9 }, await UserCourses().GetVisitedContent(7, 3));
        _api.Sent("GET", "/api/Users/7/Courses/3/VisitedContent");
        // No Content gives null instead of an empty list.
        _api.Status = HttpStatusCode.NoContent;
        Assert.Null(await UserCourses().GetVisitedContent(7, 3));
    }

    [Fact]
    public async Task UserCourseApi_EngagementSurveyIsEnglishOnlyForEn()
    {
        // The survey is built locally and sends nothing, as the empty request list at the end
        // confirms; only "en" gets these English texts.
        var english = await UserCourses().GetUserEngagementSurvey("en");
        Assert.Equal(new[] { "Level of engagement", "Level of frustration", "Level of boredom" }, english.Select(q => q.Question));
        Assert.Equal(new[] { 1, 2, 3 }, english.Select(q => q.QuestionId));
        // Every question uses a 0 to 6 scale.
        Assert.All(english, q => Assert.Equal((0, 6), (q.Min, q.Max)));
        var icelandic = await UserCourses().GetUserEngagementSurvey("is");
        // Other languages, "is" here, get a different question set with an adjective per question.
        Assert.Equal("Hversu áhugasöm/samur ertu?", icelandic[0].Question);
        Assert.Equal("leið/ur", icelandic[2].QuestionAdjective);
        Assert.Empty(_api.Requests);
    }

    [Fact]
    public async Task UserCourseApi_PostsEngagementResultsAndReviews()
    {
        var userCourses = UserCourses();
        await userCourses.PostUserEngagementResults(7, 3, new List<UserEngagementResultsInputModel> { new() });
        _api.Sent("POST", "/api/Users/7/Courses/3/UserEngagementSurveyResults", "[{}]");
        Assert.NotNull(await userCourses.GetUserReview(7, 3, 2));
        // The group id follows feedback in this read route but precedes it in the write route.
        _api.Sent("GET", "/api/Users/7/Courses/3/feedback/2");
        await userCourses.PostUserReview(7, 3, 2, new CourseReview());
        _api.Sent("PUT", "/api/Users/7/Courses/3/2/feedback", "{}");
        // A null group drops its route segment entirely.
        await userCourses.PostUserReview(7, 3, null, new CourseReview());
        _api.Sent("PUT", "/api/Users/7/Courses/3/feedback", "{}");
    }
}

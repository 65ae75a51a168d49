/*
 * Checks that the group, results, organization, agreement and webcam API clients send the expected
 * HTTP method, path and body, and how each one turns an error status into false, null or
 * HttpRequestException. Every test sets the recording handler's reply text and status, calls a
 * client built over its HttpClient, then asserts on the result and on the request that went out.
 * The Groups and Agreements helpers build fresh clients over the same handler, and the agreement
 * client gets an AgreementUri of "terms". Later tests set 400, 404, 500 or 204 replies to pin down
 * which calls throw, which return a default value and what gets logged.
 */
using System.Net;
using APIServices.Implementations;
using APIServices.Models;
using Marvin.Models.InputModels;
using Microsoft.Extensions.Logging.Abstractions;
using Xunit;

namespace APIServices.Tests;

public class GroupOrganizationTests
{
    /// <summary>
    /// Fresh for each test, since xUnit builds a new class instance per test.
    /// </summary>
    private readonly RecordingHandler _api = new();

    /// <summary>
    /// Builds a new GroupApi over this test's handler, with a logger that discards its output.
    /// </summary>
    private GroupApi Groups() => new(_api.Client(), NullLogger<GroupApi>.Instance);

    /// <summary>
    /// The AgreementUri "terms" is the fallback agreement type when a call passes an empty or null
    /// type, and it is what GetAgreementTypeAndUri returns.
    /// </summary>
    private AgreementApi Agreements() => new(_api.Client(), NullLogger<AgreementApi>.Instance, new AppSettings { AgreementUri = "terms" });

    [Fact]
    public async Task GroupApi_CallsTheGroupRoutes()
    {
        var groups = Groups();
        Assert.NotNull(await groups.AddGroup(new GroupInputModel()));
        _api.Sent("POST", "/api/groups", "{}");
        Assert.NotNull(await groups.GetGroup(2));
        _api.Sent("GET", "/api/groups/2");
        Assert.NotNull(await groups.EditGroup(2, new GroupInputModel()));
        _api.Sent("PUT", "/api/groups/2", "{}");
        Assert.NotNull(await groups.AddGroupUser(2, 7, new UserGroupInputModel()));
        _api.Sent("POST", "/api/groups/2/user/7", "{}");
        Assert.NotNull(await groups.EditUserGroup(11, new UserGroupInputModel()));
        _api.Sent("PUT", "/api/groups/userGroup/11", "{}");
        Assert.NotNull(await groups.AddGroupCourse(2, 3, new GroupCourseInputModel()));
        _api.Sent("POST", "/api/groups/2/course/3", "{}");
        // Group types hang off an organization route, and roles off a group type route.
        Assert.NotNull(await groups.AddGroupType(8, new GroupTypeInputModel()));
        _api.Sent("POST", "/api/groups/organization/8/grouptypes", "{}");
        Assert.NotNull(await groups.AddGroupRole(5, new GroupRoleInputModel()));
        _api.Sent("POST", "/api/groups/grouptypes/5/roles", "{}");
        Assert.True(await groups.RemoveGroupUser(2, 7));
        _api.Sent("DELETE", "/api/groups/2/user/7");
        Assert.True(await groups.RemoveGroupCourse(2, 3));
        _api.Sent("DELETE", "/api/groups/2/course/3");
        await groups.RemoveGroupType(8, 5);
        _api.Sent("DELETE", "/api/groups/organization/8/grouptypes/5");
        // The role removal routes through organization 8 and group type 5 down to role 1.
        await groups.RemoveGroupRole(8, 5, 1);
        _api.Sent("DELETE", "/api/groups/organization/8/grouptypes/5/grouprole/1");
        Assert.True(await groups.DeleteGroup(2));
        _api.Sent("DELETE", "/api/groups/2");
        _api.Answer = "true";
        // The new name is posted as a JSON string, quoted, and the bare reply true gives a true
        // result.
        Assert.True(await groups.EditGroupName(2, "Class A"));
        _api.Sent("POST", "/api/groups/EditGroupName/2", "\"Class A\"");
        // GetGroupName returns the bare reply text as is.
        _api.Answer = "Class A";
        Assert.Equal("Class A", await groups.GetGroupName(2));
        _api.Sent("GET", "/api/groups/GetGroupName/2");
        // One single-item array reply serves every list call below.
        _api.Answer = "[{}]";
        Assert.Single(await groups.GetAllGroups());
        _api.Sent("GET", "/api/groups");
        Assert.Single(await groups.GetGroupForTeacher(7));
        _api.Sent("GET", "/api/groups/GetGroupForTeacher/7");
        Assert.Single(await groups.GetGroupUsers(2));
        _api.Sent("GET", "/api/groups/2/users");
        Assert.Single(await groups.GetGroupUsersData(2));
        _api.Sent("GET", "/api/groups/2/usersGroupData");
        Assert.Single(await groups.GetGroupCourses(2));
        _api.Sent("GET", "/api/groups/2/courses");
        Assert.Single(await groups.GetGroupCoursesData(2));
        _api.Sent("GET", "/api/groups/2/groupCoursesData");
        Assert.Single(await groups.GetGroupTypeRoles(5));
        _api.Sent("GET", "/api/groups/grouptypes/5/roles");
        Assert.Single(await groups.GetGroupsInOrganization(8));
        _api.Sent("GET", "/api/groups/organization/8");
        Assert.Single(await groups.GetGroupTypesInOrganization(8));
        _api.Sent("GET", "/api/groups/organization/8/grouptypes");
    }

    [Fact]
    public async Task GroupCourseResultsApi_GradesAndReadsResults()
    {
        var results = new GroupCourseResultsApi(_api.Client(), NullLogger<GroupCourseResultsApi>.Instance);
        // With no error status set, the update returns true.
        Assert.True(await results.UpdateFeedbackAndGrade(new FeedbackInputModel()));
        _api.Sent("POST", "/api/GroupCourseResults/UpdateFeedbackAndGrade", "{}");
        _api.Answer = "[{}]";
        Assert.Single(await results.GetQuizResults(2, 3));
        _api.Sent("GET", "/api/GroupCourseResults/GetQuizResults/2/3");
        Assert.Single(await results.GetGraderDtos());
        _api.Sent("GET", "/api/GroupCourseResults/GetGraderDtos");
        // Both 400 and 404 give false rather than an exception.
        _api.Status = HttpStatusCode.BadRequest;
        Assert.False(await results.UpdateFeedbackAndGrade(new FeedbackInputModel()));
        _api.Status = HttpStatusCode.NotFound;
        Assert.False(await results.UpdateFeedbackAndGrade(new FeedbackInputModel()));
    }

    [Fact]
    public async Task GroupCourseResultsApi_QuestionAnswerStrings_WithAndWithoutGroup()
    {
        var results = new GroupCourseResultsApi(_api.Client(), NullLogger<GroupCourseResultsApi>.Instance);
        _api.Answer = "[{}]";
        // The route puts the second argument first, so group 2 and id 3 give /3/2; a null group
        // drops its segment, leaving /3.
        Assert.Single(await results.GetQuestionAnswerStrings(2, 3));
        _api.Sent("GET", "/api/GroupCourseResults/GetQuestionAnswerStrings/3/2");
        Assert.Single(await results.GetQuestionAnswerStrings(null, 3));
        _api.Sent("GET", "/api/GroupCourseResults/GetQuestionAnswerStrings/3");
    }

    [Fact]
    public async Task OrganizationApi_CallsTheOrganizationRoutes()
    {
        var organizations = new OrganizationApi(_api.Client(), NullLogger<CourseApi>.Instance);
        // The second argument, 7, becomes the route segment after /organizations.
        Assert.NotNull(await organizations.AddOrganization(new OrganizationInputModel(), 7));
        _api.Sent("POST", "/api/organizations/7", "{}");
        Assert.NotNull(await organizations.GetOrganization(8));
        _api.Sent("GET", "/api/organizations/8");
        Assert.NotNull(await organizations.EditOrganization(8, new OrganizationInputModel()));
        _api.Sent("PUT", "/api/organizations/8", "{}");
        Assert.NotNull(await organizations.AddOrganizationUser(8, 7, new OrganizationUserInputModel()));
        _api.Sent("POST", "/api/organizations/8/user/7", "{}");
        Assert.NotNull(await organizations.AddOrganizationAgreement(8, 1, new OrganizationAgreementInputModel()));
        _api.Sent("POST", "/api/organizations/8/agreement/1", "{}");
        Assert.NotNull(await organizations.AddOrganizationCourse(8, 3, new OrganizationCourseInputModel()));
        _api.Sent("POST", "/api/organizations/8/course/3", "{}");
        // The results of the remove calls are not checked, only their routes.
        await organizations.RemoveOrganizationUser(8, 7);
        _api.Sent("DELETE", "/api/organizations/8/user/7");
        await organizations.RemoveOrganizationAgreement(8, 1);
        _api.Sent("DELETE", "/api/organizations/8/agreement/1");
        await organizations.RemoveOrganizationCourse(8, 3);
        _api.Sent("DELETE", "/api/organizations/8/course/3");
        Assert.True(await organizations.DeleteOrganization(8));
        _api.Sent("DELETE", "/api/organizations/8");
        _api.Answer = "[{}]";
        Assert.Single((await organizations.GetAllOrganizations())!);
        _api.Sent("GET", "/api/organizations");
        Assert.Single((await organizations.GetOrganizationUsers(8))!);
        _api.Sent("GET", "/api/organizations/8/users");
        Assert.Single((await organizations.GetOrganizationAgreements(8))!);
        _api.Sent("GET", "/api/organizations/8/agreements");
        Assert.Single((await organizations.GetOrganizationCourses(8))!);
        _api.Sent("GET", "/api/organizations/8/courses");
    }

    [Fact]
    public async Task AgreementApi_CallsTheAgreementRoutes()
    {
        var agreements = Agreements();
        _api.Answer = "true";
        // The type and the user go into the route in that order: privacy, then user 7.
        Assert.True(await agreements.hasUserAcceptedActiveAgreement(7, "privacy"));
        _api.Sent("GET", "/api/Agreements/types/privacy/users/7/acceptedactive");
        // The arguments are user 7 then agreement 1, yet the route puts the agreement first, and
        // the boolean true is the whole body.
        await agreements.CreateUserAgreement(7, 1, true);
        _api.Sent("POST", "/api/Agreements/1/users/7", "true");
        _api.Answer = "{}";
        Assert.NotNull(await agreements.ActiveAgreement("privacy", "en"));
        _api.Sent("GET", "/api/Agreements/types/privacy/active/en");
        // The two integers follow /Agreements in argument order, 8 then 7.
        await agreements.CreateAgreement(new AgreementInputModel(), 8, 7);
        _api.Sent("POST", "/api/Agreements/8/7", "{}");
        await agreements.CreateAgreementText(1, new AgreementTextInputModel());
        _api.Sent("POST", "/api/Agreements/1/text", "{}");
        await agreements.UpdateAgreement(1, new AgreementInputModel());
        _api.Sent("PUT", "/api/Agreements/1", "{}");
        // Updating a text uses /texts/2, while deleting one uses /text/2.
        await agreements.UpdateAgreementText(1, 2, new AgreementTextInputModel());
        _api.Sent("PUT", "/api/Agreements/1/texts/2", "{}");
        await agreements.DeleteAgreementText(1, 2);
        _api.Sent("DELETE", "/api/Agreements/1/text/2");
        // DeleteAgreement returns the bare reply text, here "deleted".
        _api.Answer = "deleted";
        Assert.Equal("deleted", await agreements.DeleteAgreement(1));
        _api.Sent("DELETE", "/api/Agreements/1");
        _api.Answer = "[{}]";
        Assert.Single(await agreements.getAllAgreements());
        _api.Sent("GET", "/api/Agreements");
        Assert.Single(await agreements.getAllAgreementsForOrganization(8));
        _api.Sent("GET", "/api/Agreements/GetAllAgreementsForOrganization/8");
        // Returns the AgreementUri set in Agreements(), "terms".
        Assert.Equal("terms", await agreements.GetAgreementTypeAndUri());
    }

    [Fact]
    public async Task AgreementApi_EmptyTypeIsTheSettingsTypeAndAFailedRequestIsFalse()
    {
        _api.Answer = "true";
        // An empty type is replaced by the settings' AgreementUri, so the route reads types/terms.
        Assert.True(await Agreements().hasUserAcceptedActiveAgreement(7, ""));
        _api.Sent("GET", "/api/Agreements/types/terms/users/7/acceptedactive");
        // A null type falls back to "terms" in the same way.
        await Agreements().ActiveAgreement(null!, "is");
        _api.Sent("GET", "/api/Agreements/types/terms/active/is");
        // A 500 makes the acceptance check return false instead of throwing.
        _api.Status = HttpStatusCode.InternalServerError;
        Assert.False(await Agreements().hasUserAcceptedActiveAgreement(7, "terms"));
    }

    [Fact]
    public async Task AgreementApi_AFailedWriteThrows()
    {
        var agreements = Agreements();
        // Unlike the acceptance check, each write throws HttpRequestException at 500;
        // CreateAgreement is checked under 400.
        _api.Status = HttpStatusCode.InternalServerError;
        await Assert.ThrowsAsync<HttpRequestException>(() => agreements.CreateUserAgreement(7, 1, true));
        await Assert.ThrowsAsync<HttpRequestException>(() => agreements.CreateAgreementText(1, new AgreementTextInputModel()));
        await Assert.ThrowsAsync<HttpRequestException>(() => agreements.UpdateAgreement(1, new AgreementInputModel()));
        await Assert.ThrowsAsync<HttpRequestException>(() => agreements.UpdateAgreementText(1, 2, new AgreementTextInputModel()));
        await Assert.ThrowsAsync<HttpRequestException>(() => agreements.DeleteAgreementText(1, 2));
        _api.Status = HttpStatusCode.BadRequest;
        await Assert.ThrowsAsync<HttpRequestException>(() => agreements.CreateAgreement(new AgreementInputModel(), 8, 7));
    }

    [Fact]
    public async Task WebCamApi_AsksForTheWebcamAgreement()
    {
        _api.Answer = "true";
        // The route uses the webcam type even though the settings are empty.
        Assert.True(await new WebCamApi(_api.Client(), NullLogger<AgreementApi>.Instance, new AppSettings()).hasUserAllowedWebcam(7));
        _api.Sent("GET", "/api/Agreements/types/webcam/users/7/acceptedactive");
    }

    [Fact]
    public async Task WebCamApi_SettingsFallBackToDefaultsWhenUnset()
    {
        var unset = new WebCamApi(_api.Client(), NullLogger<AgreementApi>.Instance, new AppSettings());
        // With nothing set in AppSettings, the preview setting falls back to "2" and the
        // inactivity timeout to "60000"; values that are set come back unchanged, as strings.
        Assert.Equal(("2", "60000"), (await unset.getShowWebcamPreview(), await unset.getInactivityTimeout()));
        var set = new WebCamApi(_api.Client(), NullLogger<AgreementApi>.Instance, new AppSettings { ShowWebCamPreview = "0", InactivityTimeOut = "5000" });
        Assert.Equal(("0", "5000"), (await set.getShowWebcamPreview(), await set.getInactivityTimeout()));
    }

    [Fact]
    public async Task BadRequest_SomeCallsGiveFalseOrNullAndUpdateCourseThrows()
    {
        _api.Status = HttpStatusCode.BadRequest;
        // The reply matches the problem-details title that the MarvinApi program answers for an
        // empty body.
        _api.Answer = "{\"title\":\"The request body is missing.\"}";
        // Under the same 400, AddGroup gives null, SubmitQuestionAnswer and DeleteCourseNode give
        // false, and UpdateCourse throws.
        Assert.Null(await Groups().AddGroup(new GroupInputModel()));
        Assert.False(await new QuestionAnswerApi(_api.Client()).SubmitQuestionAnswer(new QuestionAnswerInputModel()));
        Assert.False(await new CourseNodeApi(_api.Client()).DeleteCourseNode(3, 4));
        await Assert.ThrowsAsync<HttpRequestException>(() => new CourseApi(_api.Client(), NullLogger<CourseApi>.Instance).UpdateCourse(3, new CourseInputModel()));
    }

    [Fact]
    public async Task ErrorStatus_WithAPlainTextReason_ThrowsTheHttpErrorOrGivesFalse()
    {
        _api.Status = HttpStatusCode.BadRequest;
        // A plain-text reason rather than JSON; the calls below throw HttpRequestException
        // whatever the body says.
        _api.Answer = "Name is required";
        var organizations = new OrganizationApi(_api.Client(), NullLogger<CourseApi>.Instance);
        await Assert.ThrowsAsync<HttpRequestException>(() => new CourseApi(_api.Client(), NullLogger<CourseApi>.Instance).AddCourse(new CourseInputModel()));
        await Assert.ThrowsAsync<HttpRequestException>(() => organizations.AddOrganization(new OrganizationInputModel(), 7));
        await Assert.ThrowsAsync<HttpRequestException>(() => organizations.AddOrganizationUser(8, 7, new OrganizationUserInputModel()));
        await Assert.ThrowsAsync<HttpRequestException>(() => organizations.EditOrganization(8, new OrganizationInputModel()));
        await Assert.ThrowsAsync<HttpRequestException>(() => Groups().AddGroupCourse(2, 3, new GroupCourseInputModel()));
        await Assert.ThrowsAsync<HttpRequestException>(() => new VideoClipApi(_api.Client(), NullLogger<VideoClipApi>.Instance).UploadClip(new byte[] { 1 }, DateTime.Now, DateTime.Now, 7, 3, 6));
        await Assert.ThrowsAsync<HttpRequestException>(() => new BlobStorageApi(_api.Client()).UploadLogo("org-1", new ImageInputModel()));
        // SaveAsync throws on 400, while in CourseTests DeleteAsync returns false on 404.
        await Assert.ThrowsAsync<HttpRequestException>(() => new CrudServiceApi<CourseUser>(_api.Client()).SaveAsync("api/CourseUser/", new CourseUser()));
        await Assert.ThrowsAsync<HttpRequestException>(() => new CognitiveMlApi(_api.Client()).GetCognitiveStates("aGk="));
        // These two absorb the 400 and return false.
        Assert.False(await Groups().EditGroupName(2, "Class A"));
        Assert.False(await new BlobStorageApi(_api.Client()).DeleteCourseImage(3, "3/logo.png", "true"));
        _api.Status = HttpStatusCode.NotFound;
        // GetUserLang throws on 404 instead of returning the reply text.
        await Assert.ThrowsAsync<HttpRequestException>(() => new CourseUsersApi(_api.Client(), NullLogger<CourseUsersApi>.Instance).GetUserLang(7, 3, 2));
    }

    [Fact]
    public async Task Failures_AreLoggedWithTheirMessage()
    {
        // Loggers whose recorded Messages the asserts below compare.
        var groupLog = new RecordingLogger<GroupApi>();
        var agreementLog = new RecordingLogger<AgreementApi>();
        // A 204 with an empty reply makes AddGroupUser return null and log that no content came
        // back.
        _api.Status = HttpStatusCode.NoContent;
        _api.Answer = "";
        Assert.Null(await new GroupApi(_api.Client(), groupLog).AddGroupUser(2, 7, new UserGroupInputModel()));
        // At 500, GetGroupUsersData returns null and logs a message naming group id 2.
        _api.Status = HttpStatusCode.InternalServerError;
        Assert.Null(await new GroupApi(_api.Client(), groupLog).GetGroupUsersData(2));
        _api.Answer = "Agreement text not found";
        // DeleteAgreementText both logs and throws; the logged text is a fixed line, a CRLF, then
        // the reply body.
        await Assert.ThrowsAsync<HttpRequestException>(() => new AgreementApi(_api.Client(), agreementLog, new AppSettings()).DeleteAgreementText(1, 2));
        // Only these two group messages are expected, in call order.
        Assert.Equal(new[] { "No content was returned from the post request", "Could not get users data for group with id: 2" }, groupLog.Messages);
        Assert.Equal("HTTP request error: Could not delete agreement.\r\nAgreement text not found", Assert.Single(agreementLog.Messages));
    }

    [Fact]
    public async Task NotFound_RemoveGroupUserIsFalseAndDeleteAgreementIsNull()
    {
        // At 404, RemoveGroupUser returns false and DeleteAgreement returns null rather than any
        // reply text.
        _api.Status = HttpStatusCode.NotFound;
        Assert.False(await Groups().RemoveGroupUser(2, 7));
        Assert.Null(await Agreements().DeleteAgreement(1));
    }
}

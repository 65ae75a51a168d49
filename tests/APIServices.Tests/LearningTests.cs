/*
 * Exercises the service clients for video clips, the ML and learner-state models, blob storage,
 * quizzes, surveys, reporting, statistics, the course assistant and logs against a
 * RecordingHandler instead of a live API. Each test builds a client over the handler, sets the
 * canned Answer or Status, calls a method and uses Sent to check the verb, path with query and,
 * where given, the exact body of the latest request. Status and Answer stay set for later calls in
 * the same test, which is how the failure cases at the end of several tests are reached.
 */
using System.Net;
using APIServices.Implementations;
using APIServices.Interfaces;
using APIServices.Models;
using Marvin.Models.InputModels;
using Microsoft.Extensions.Logging.Abstractions;
using Xunit;

namespace APIServices.Tests;

public class LearningTests
{
    /// <summary>
    /// xUnit creates a new class instance per test, so each test starts with no requests, status OK
    /// and answer "{}".
    /// </summary>
    private readonly RecordingHandler _api = new();

    [Fact]
    public async Task VideoClipApi_PostsTheClipWithItsSizeAndDuration()
    {
        // The end lies 1.5 seconds after the start, so the expected elapsed time is exactly 1500.
        var start = new DateTime(2026, 12, 1, 10, 0, 0);
        await new VideoClipApi(_api.Client(), NullLogger<VideoClipApi>.Instance).UploadClip(new byte[] { 1, 2, 3 }, start, start.AddSeconds(1.5), 7, 3, 6);
        _api.Sent("POST", "/api/VideoClip");
        var body = _api.Requests[^1].Body;
        // The bytes 1,2,3 are expected base64-encoded, as System.Text.Json writes byte[], and the
        // properties camel-cased in this order, so reordering the model's members breaks this
        // substring check.
        Assert.Contains("\"videoClip\":\"AQID\",\"courseId\":3,\"userId\":7,\"contentId\":6", body);
        // fileSize is the array length, 3 here.
        Assert.Contains("\"fileSize\":3,", body);
        // The closing brace shows the elapsed milliseconds are the last property written.
        Assert.Contains("\"aifeaelapsedTime\":1500}", body);
    }

    [Fact]
    public async Task CognitiveMlApi_PostsThePayloadAndReadsTheStates()
    {
        // The bare int array answer comes back as the result, and the payload string is posted
        // unchanged inside a payload object.
        _api.Answer = "[1,0,2]";
        Assert.Equal(new[] { 1, 0, 2 }, await new CognitiveMlApi(_api.Client()).GetCognitiveStates("aGk="));
        _api.Sent("POST", "/api/MlEndpoints", "{\"payload\":\"aGk=\"}");
    }

    [Fact]
    public async Task LearnerStateModelApi_PostsTheInputAndReadsTheNextStep()
    {
        // Numeric Direction 1 and DifficultyLevel 2 are expected to read as Back and Difficult.
        _api.Answer = "{\"NextStepOnLearningPath\":{\"Direction\":1,\"DifficultyLevel\":2,\"NextNodeOnLearningPath\":9},\"TrustLevel\":0.5}";
        var output = await new LearnerStateModelApi(_api.Client(), NullLogger<LearnerStateModelApi>.Instance).GetOutput(new LearnerStateModelInput { HappinessScale = 4 });
        _api.Sent("POST", "/api/LearnerStateModel");
        Assert.Contains("\"happinessScale\":4", _api.Requests[^1].Body);
        Assert.Equal((LearningVectorDirection.Back, DifficultyLevel.Difficult, 9, 0.5),
            (output!.NextStepOnLearningPath.Direction, output.NextStepOnLearningPath.DifficultyLevel, output.NextStepOnLearningPath.NextNodeOnLearningPath, output.TrustLevel));
        // A 400 makes GetOutput return null rather than throw.
        _api.Status = HttpStatusCode.BadRequest;
        Assert.Null(await new LearnerStateModelApi(_api.Client(), NullLogger<LearnerStateModelApi>.Instance).GetOutput(new LearnerStateModelInput()));
    }

    [Fact]
    public async Task BlobStorageApi_UploadsDownloadsAndDeletesFiles()
    {
        // Each upload posts an empty ImageInputModel as "{}", puts the id in the route and reports
        // true on the default answer.
        var blobs = new BlobStorageApi(_api.Client());
        Assert.True(await blobs.UploadImages(3, new ImageInputModel()));
        _api.Sent("POST", "/api/Files/Save/3", "{}");
        Assert.True(await blobs.UploadUserImage(7, new ImageInputModel()));
        _api.Sent("POST", "/api/Files/SaveUserImage/7", "{}");
        Assert.True(await blobs.UploadCourseImage(3, new ImageInputModel()));
        _api.Sent("POST", "/api/Files/SaveCourseTileImage/3", "{}");
        // UploadLogo returns the response text as it stands; the answer here is not a quoted JSON
        // string.
        _api.Answer = "https://blob/logo.png";
        Assert.Equal("https://blob/logo.png", await blobs.UploadLogo("org-1", new ImageInputModel()));
        _api.Sent("POST", "/api/Files/UploadLogo/org-1", "{}");
        // DownloadImage returns the raw response bytes, so the UTF-8 bytes of the still-set answer
        // are expected; the bool appears in the route as True.
        Assert.Equal("https://blob/logo.png"u8.ToArray(), await blobs.DownloadImage("3", "logo.png", true));
        _api.Sent("GET", "/api/Files/Download/3/logo.png/True");
        _api.Answer = "false";
        // The "false" answer is parsed to false; the blob path is posted as a JSON string and the
        // third argument lands in the route as given.
        Assert.False(await blobs.DeleteCourseImage(3, "3/logo.png", "true"));
        _api.Sent("POST", "/api/Files/Delete/3/true", "\"3/logo.png\"");
        _api.Answer = "[{}]";
        Assert.Single(await blobs.GetCourseBlobPathDtos(3));
        _api.Sent("GET", "/api/Files/GetCourseBlobs/3");
    }

    [Fact]
    public async Task QuizApi_GetsAndValidatesOptionsAndThrowsOnFailure()
    {
        var quiz = new QuizApi(_api.Client());
        _api.Answer = "[{},{}]";
        Assert.Equal(2, (await quiz.GetQuizOptions(4, true))!.Count);
        _api.Sent("GET", "/api/quiz-option/4/True");
        Assert.Equal(2, (await quiz.ValidateResponse(new QuizOptionInputModel(), 4))!.Count);
        _api.Sent("POST", "/api/quiz-option/4", "{}");
        _api.Status = HttpStatusCode.InternalServerError;
        // A 500 makes ValidateResponse throw HttpRequestException.
        await Assert.ThrowsAsync<HttpRequestException>(() => quiz.ValidateResponse(new QuizOptionInputModel(), 4));
    }

    [Fact]
    public async Task QuizAnswerApi_SubmitsAndReadsQuizAnswers()
    {
        var answers = new QuizAnswerApi(_api.Client());
        // The answers are posted as a JSON array, and the default OK answer gives true.
        Assert.True(await answers.SubmitQuizAnswers(new List<QuizAnswerInputModel> { new() }));
        _api.Sent("POST", "/api/quiz-answer", "[{}]");
        _api.Answer = "[{}]";
        Assert.Single((await answers.GetAllQuizzes(7, 3))!);
        _api.Sent("GET", "/api/quiz-answer/Users/7/Courses/3");
        Assert.Single((await answers.GetUserQuizz(7, 3, 4))!);
        _api.Sent("GET", "/api/quiz-answer/Users/7/Courses/3/4");
        _api.Answer = "5";
        // getTotalQuizCount reads a bare number and needs only the course id in its route.
        Assert.Equal(5, await answers.getTotalQuizCount(3));
        _api.Sent("GET", "/api/quiz-answer/Courses/3/Quizzes");
    }

    [Fact]
    public async Task QuestionAnswerApi_SubmitsAndReadsAnsweredQuestions()
    {
        var answers = new QuestionAnswerApi(_api.Client());
        Assert.True(await answers.SubmitQuestionAnswer(new QuestionAnswerInputModel()));
        _api.Sent("POST", "/api/question-answer", "{}");
        _api.Answer = "[{}]";
        Assert.Single((await answers.GetAllAnsweredQuestions(7, 3))!);
        _api.Sent("GET", "/api/question-answer/Users/7/Courses/3");
    }

    [Fact]
    public async Task SurveyApi_ReadsAndPostsSurveys()
    {
        var surveys = new SurveyApi(_api.Client(), NullLogger<SurveyApi>.Instance);
        // The survey id comes first in the call, but the route puts user id 7 before survey id 12.
        Assert.NotNull(await surveys.GetTakenSurvey(12, 7));
        _api.Sent("GET", "/api/Survey/user/7/12");
        // PostSurvey and PostSurveyTaken return nothing, so only the recorded request is checked.
        await surveys.PostSurvey(new List<SurveyAnswerInputModel> { new() });
        _api.Sent("POST", "/api/Survey", "[{}]");
        await surveys.PostSurveyTaken(new SurveyTakenInputModel());
        _api.Sent("POST", "/api/Survey/surveyTaken", "{}");
        _api.Answer = "[{}]";
        Assert.Single((await surveys.GetSurveyQuestions(12))!);
        _api.Sent("GET", "/api/Survey/12");
        _api.Answer = "12";
        Assert.Equal(12, await surveys.GetSurveyId(3, "before"));
        _api.Sent("GET", "/api/Survey/course/3/before");
    }

    [Fact]
    public async Task SurveyApi_AFailedAnswerGivesZeroAndNull()
    {
        var surveys = new SurveyApi(_api.Client(), NullLogger<SurveyApi>.Instance);
        // A 404 gives 0 from GetSurveyId and null from GetTakenSurvey, with no exception.
        _api.Status = HttpStatusCode.NotFound;
        Assert.Equal(0, await surveys.GetSurveyId(3, "before"));
        Assert.Null(await surveys.GetTakenSurvey(12, 7));
    }

    [Fact]
    public async Task ReportingApi_ReadsCourseDetailsAndQuizEngagements()
    {
        var reporting = new ReportingApi(_api.Client());
        // The comments field is itself a JSON string holding an array, hence the double escaping;
        // DeserializedComments parses that inner text.
        _api.Answer = "[{\"displayName\":\"Ann\",\"userId\":7,\"comments\":\"[{\\\"commentId\\\":1,\\\"commentText\\\":\\\"Nice\\\"}]\"}]";
        var detail = (await reporting.GetUserCourseDetails(2, 3, 0, 0, 0))!.Single();
        // With node, quiz and module ids all 0, the userCourseDetails route carries only group and
        // course.
        _api.Sent("GET", "/api/Reporting/analytics/userCourseDetails?groupId=2&courseId=3");
        Assert.Equal(("Ann", 7, "Nice"), (detail.DisplayName, detail.UserId, detail.DeserializedComments.Single().CommentText));
        _api.Answer = "[{\"orderNumber\":1,\"quizEnagementBlocks\":[{\"quiz\":\"Q1\",\"engagement\":\"high\"}]}]";
        Assert.Equal("Q1", (await reporting.GetUserQuizEngagementsSp(2, 3))!.Single().QuizEnagementBlocks.Single().Quiz);
        _api.Sent("GET", "/api/Reporting/gradebook/userQuizEngagements?groupId=2&courseId=3");
    }

    [Fact]
    public async Task ReportingApi_NodeComesBeforeQuizBeforeModule()
    {
        var reporting = new ReportingApi(_api.Client());
        _api.Answer = "[]";
        // Node id 4 wins although quiz and module ids are also set.
        await reporting.GetUserCourseDetails(2, 3, 4, 5, 6);
        _api.Sent("GET", "/api/Reporting/analytics/userCourseNodeDetails?groupId=2&courseId=3&nodeId=4");
        // With node id 0, quiz id 5 is used and module id 6 ignored.
        await reporting.GetUserCourseDetails(2, 3, 0, 5, 6);
        _api.Sent("GET", "/api/Reporting/analytics/userCourseQuizDetails?groupId=2&courseId=3&quizId=5");
        // Only when node and quiz ids are both 0 does the module id choose the route.
        await reporting.GetUserCourseDetails(2, 3, 0, 0, 6);
        _api.Sent("GET", "/api/Reporting/analytics/userCourseModuleDetails?groupId=2&courseId=3&moduleNodeId=6");
    }

    [Fact]
    public void UserCourseDetail_ReadsJsonCommentsAndChatBotQuestionsAndNullAsNull()
    {
        var detail = new UserCourseDetail
        {
            Comments = "[{\"commentId\":1,\"commentText\":\"Nice\"}]",
            UserChatBotQuestions = "[{\"questionId\":2,\"studentQuestion\":\"Why?\",\"chatBotAnswer\":\"Light\"}]"
        };
        Assert.Equal((1, "Nice"), (detail.DeserializedComments[0].CommentId, detail.DeserializedComments[0].CommentText));
        var question = detail.DeserializedUserChatBotQuestions.Single();
        Assert.Equal((2, "Why?", "Light"), (question.QuestionId, question.StudentQuestion, question.ChatBotAnswer));
        // With the raw text unset, both parsed properties are null rather than empty.
        Assert.Null(new UserCourseDetail().DeserializedComments);
        Assert.Null(new UserCourseDetail().DeserializedUserChatBotQuestions);
    }

    [Fact]
    public async Task StatisticApi_ReadsAllAndOrganizationStatistics()
    {
        var statistics = new StatisticApi(_api.Client());
        _api.Answer = "[{}]";
        Assert.Single((await statistics.GetAllStatistic())!);
        _api.Sent("GET", "/api/Statistic/GetAllStatistic");
        Assert.Single((await statistics.GetStatisticForOrganization(8))!);
        _api.Sent("GET", "/api/Statistic/GetStatisticForOrganization/8");
    }

    [Fact]
    public async Task SemanticKernelApi_AsksAndPreparesTheCourseAssistant()
    {
        var assistant = new SemanticKernelApi(_api.Client(), NullLogger<SemanticKernelApi>.Instance, new AppSettings());
        _api.Answer = "Plants make sugar.";
        Assert.Equal("Plants make sugar.", await assistant.GetAnswer(3, 1, "what & why?"));
        // The query text is percent-escaped so its & and ? cannot split or end the query: space, &
        // and ? become %20, %26 and %3F.
        _api.Sent("GET", "/api/SemanticKernel?courseId=3&contentVariant=1&query=what%20%26%20why%3F");
        _api.Answer = "prepared";
        Assert.Equal("prepared", await assistant.PrepareData(3));
        // PrepareData takes only a course id and posts contentVariant as null.
        _api.Sent("POST", "/api/SemanticKernel", "{\"courseId\":3,\"contentVariant\":null}");
        _api.Status = HttpStatusCode.InternalServerError;
        // A 500 makes PrepareData throw HttpRequestException.
        await Assert.ThrowsAsync<HttpRequestException>(() => assistant.PrepareData(3));
    }

    [Fact]
    public async Task LogViewApi_ReadsRecentLogs()
    {
        _api.Answer = "[{},{}]";
        // Both numbers go into the route, 50 before Severity and 3 after it.
        Assert.Equal(2, (await new LogViewApi(_api.Client()).GetRecentAzureLogs(50, 3)).Count);
        _api.Sent("GET", "/api/LogView/RecentAzureLogs/50/Severity/3");
    }
}

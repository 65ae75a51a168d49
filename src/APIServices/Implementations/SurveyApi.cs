/*
 * Reads survey questions, looks up a course's survey and a user's taken record, and posts answers
 * and the taken marker over the survey endpoints. The lookups turn a non-success status into 0 or
 * null. The posts log a 400 body and then throw.
 */
using APIServices.Interfaces;
using Marvin.Models;
using Marvin.Models.Dtos;
using Marvin.Models.InputModels;
using System.Net.Http.Json;
using Microsoft.Extensions.Logging;
using System.Net;

namespace APIServices.Implementations;
public class SurveyApi : ISurveyApi
{
    private readonly HttpClient _httpClient;
    private readonly ILogger<SurveyApi> _logger;
    private readonly string baseApi = "api/Survey";

    public SurveyApi(HttpClient httpClient, ILogger<SurveyApi> logger)
    {
        _httpClient = httpClient;
        _logger = logger;
    }

    public async Task<List<SurveyQuestionDto>?> GetSurveyQuestions(int surveyId)
    {
        var url = baseApi + $"/{surveyId}";
        return await _httpClient.GetFromJsonAsync<List<SurveyQuestionDto>>(url);
    }

    /// <summary>
    /// The when value goes into the path as given, so courseId 3 gives api/Survey/course/3/{when};
    /// the reply body must be a bare JSON number.
    /// </summary>
    public async Task<int> GetSurveyId(int courseId, string when)
    {
        var url = baseApi + $"/course/{courseId}/{when}";
        var response = await _httpClient.GetAsync(url);

        if (response.IsSuccessStatusCode)
        {
            var surveyId = await response.Content.ReadFromJsonAsync<int>();
            return surveyId;
        }
        // Every non-success status, not only a missing survey, returns 0 here, so 0 covers both
        // cases.
        return 0;
    }

    public async Task<SurveyTakenDto?> GetTakenSurvey(int surveyId, int userId)
    {
        // The path puts the user before the survey, the reverse of the parameter order: surveyId 8
        // and userId 2 give api/Survey/user/2/8.
        var url = baseApi + $"/user/{userId}/{surveyId}";
        var response = await _httpClient.GetAsync(url);

        if (response.IsSuccessStatusCode)
        {
            var surveyTaken = await response.Content.ReadFromJsonAsync<SurveyTakenDto>();
            return surveyTaken;
        }
        // Null is returned for every non-success status.
        return null;
    }

    public async Task PostSurvey(List<SurveyAnswerInputModel> surveyAnswers)
    {
        var url = baseApi;

        var result = await _httpClient.PostAsJsonAsync(url, surveyAnswers);


        // The 400 body is logged first so the server's message is kept; EnsureSuccessStatusCode
        // then throws for it and for every other failure.
        if (result.StatusCode == HttpStatusCode.BadRequest)
        {
            var message = await result.Content.ReadAsStringAsync();
            _logger.LogError(new Exception(message), "Could not submit Answers");
        }
        result.EnsureSuccessStatusCode();
    }

    public async Task PostSurveyTaken(SurveyTakenInputModel surveyTaken)
    {
        // Marks the survey as taken at api/Survey/surveyTaken, with the same log-then-throw
        // handling as PostSurvey.
        var url = baseApi + "/surveyTaken";

        var result = await _httpClient.PostAsJsonAsync(url, surveyTaken);

        if (result.StatusCode == HttpStatusCode.BadRequest)
        {
            var message = await result.Content.ReadAsStringAsync();
            _logger.LogError(new Exception(message), "Could not submit survey taken");
        }
        result.EnsureSuccessStatusCode();
    }
}

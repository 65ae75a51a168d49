/*
 * Sends a learner's question answers to the question-answer endpoint and reads back the ones
 * already answered for one user and course. Submitting reports success as a bool instead of
 * throwing, while the read throws on a non-success status.
 */
using APIServices.Interfaces;
using Marvin.Models;
using Marvin.Models.Dtos;
using Marvin.Models.InputModels;
using Serilog;
using System.Collections.Generic;
using System.Net.Http.Json;


namespace APIServices.Implementations;
public class QuestionAnswerApi : IQuestionAnswerApi
{
    private readonly HttpClient _httpClient;
    /// <summary>
    /// Built from the static Serilog logger when the instance is created, using whatever global
    /// logger is configured at that moment.
    /// </summary>
    private readonly ILogger _logger = Log.ForContext<QuestionAnswerApi>();

    public QuestionAnswerApi(HttpClient httpClient)
    {
        _httpClient = httpClient;
    }

    public async Task<bool> SubmitQuestionAnswer(QuestionAnswerInputModel questionAnswer)
    {
        var url = GetBaseApiPath();

        var response = await _httpClient.PostAsJsonAsync(url, questionAnswer);

        return await ValidateResponse(response);
    }

    public async Task<List<QuestionAnswerDto>?> GetAllAnsweredQuestions(int userId, int courseId)
    {
        // Has no leading slash, like GetBaseApiPath, so it resolves below the BaseAddress path;
        // userId 4 and courseId 9 give api/question-answer/Users/4/Courses/9.
        var url = $"api/question-answer/Users/{userId}/Courses/{courseId}";
        var result = await _httpClient.GetFromJsonAsync<List<QuestionAnswerDto>>(url);

        return result;
    }

    private string GetBaseApiPath()
    {
        return "api/question-answer";
    }

    /// <summary>
    /// Logs the body only for a 400, then returns IsSuccessStatusCode, so any 2xx gives true and
    /// every other status gives false without throwing.
    /// </summary>
    private async Task<bool> ValidateResponse(HttpResponseMessage response)
    {
        if (response.StatusCode == System.Net.HttpStatusCode.BadRequest)
        {
            var message = await response.Content.ReadAsStringAsync();
            _logger.Error(new Exception(message), "Could not validate response.");
        }

        return response.IsSuccessStatusCode;
    }
}

/*
 * Posts a batch of quiz answers, and reads stored answers and quiz counts for a user's course,
 * over the quiz-answer endpoints. Submitting turns the reply into a bool through ValidateResponse;
 * the reads throw on any non-success status.
 */
using APIServices.Interfaces;
using Marvin.Models;
using Marvin.Models.Dtos;
using Marvin.Models.InputModels;
using Serilog;
using System.Collections.Generic;
using System.Net.Http.Json;


namespace APIServices.Implementations;
public class QuizAnswerApi : IQuizAnswerApi
{
    private readonly HttpClient _httpClient;
    private readonly ILogger _logger = Log.ForContext<QuizAnswerApi>();

    public QuizAnswerApi(HttpClient httpClient)
    {
        _httpClient = httpClient;
    }

    public async Task<bool> SubmitQuizAnswers(List<QuizAnswerInputModel> quizAnswers)
    {
        var url = GetBaseApiPath();
        // The whole list goes out as one JSON array in a single request, and an empty list still
        // sends one.
        var response = await _httpClient.PostAsJsonAsync(url, quizAnswers);

        return await ValidateResponse(response);
    }

    public async Task<List<QuizAnswerDto>?> GetAllQuizzes(int userId, int courseId)
    {
        // Unlike GetBaseApiPath, these read paths start with a slash, so they resolve from the
        // host root of the BaseAddress, not below its path.
        var url = $"/api/quiz-answer/Users/{userId}/Courses/{courseId}";
        var result = await _httpClient.GetFromJsonAsync<List<QuizAnswerDto>>(url);

        return result;
    }
    public async Task<List<QuizAnswerDto>?> GetUserQuizz(int userId, int courseId, int quizId)
    {
        // The quiz id follows the course segment directly, so user 4, course 9 and quiz 12 give
        // /api/quiz-answer/Users/4/Courses/9/12; the reply is still a list of answers.
        var url = $"/api/quiz-answer/Users/{userId}/Courses/{courseId}/{quizId}";
        var result = await _httpClient.GetFromJsonAsync<List<QuizAnswerDto>>(url);
        return result;
    }

    public async Task<int> getTotalQuizCount(int courseId)
    {
        var url = $"/api/quiz-answer/Courses/{courseId}/Quizzes";
        // The reply body must be a bare JSON number, or deserialization throws.
        var result = await _httpClient.GetFromJsonAsync<int>(url);
        return result;
    }
    private string GetBaseApiPath()
    {
        return "api/quiz-answer";
    }

    /// <summary>
    /// Only a 400 has its body logged; the result is IsSuccessStatusCode, so callers get false for
    /// any failure without an exception.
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

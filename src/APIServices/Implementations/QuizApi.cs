/*
 * Fetches a quiz's options and posts a chosen option for checking, returning the option list the
 * server sends back. Both calls log any exception from the request, the status check or JSON
 * reading, and rethrow it unchanged.
 */
using APIServices.Interfaces;
using Marvin.Models.Dtos;
using Marvin.Models.InputModels;
using Serilog;
using System.Collections.Generic;
using System.Net.Http.Json;

namespace APIServices.Implementations
{
    public class QuizApi : IQuizApi
    {
        private readonly HttpClient _httpClient;
        private readonly ILogger _logger = Log.ForContext<QuizApi>();

        public QuizApi(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        public async Task<List<QuizOptionDto>?> GetQuizOptions(int quizId, bool isShowResult)
        {
            try
            {
                // The bool is written into the path as True or False, so quizId 5 with
                // isShowResult true requests api/quiz-option/5/True.
                var response = await _httpClient.GetAsync($"api/quiz-option/{quizId}/{isShowResult}");
                response.EnsureSuccessStatusCode();

                var result = await response.Content.ReadFromJsonAsync<List<QuizOptionDto>>();

                return result;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Error while calling GetQuizOptions API");
                // throw; keeps the original exception and its stack trace, so callers still see
                // the HTTP or JSON failure after it is logged.
                throw;
            }
        }

        /// <summary>
        /// Posts the option input to api/quiz-option/{quizId} and returns the option list from the
        /// reply; a non-success status throws before the body is read.
        /// </summary>
        public async Task<List<QuizOptionDto>?> ValidateResponse(QuizOptionInputModel quizOptionInputModel, int quizId)
        {
            try
            {
                var response = await _httpClient.PostAsJsonAsync($"api/quiz-option/{quizId}", quizOptionInputModel);
                response.EnsureSuccessStatusCode();

                var results = await response.Content.ReadFromJsonAsync<List<QuizOptionDto>>();
                return results;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Error while calling ValidateResponse API");
                throw;
            }
        }
    }
}

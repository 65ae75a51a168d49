/*
 * Posts a learner-state input to the model endpoint and returns the deserialized output, or null
 * after logging the response body when the status is not a success.
 */
using APIServices.Interfaces;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace APIServices.Implementations
{
    public class LearnerStateModelApi : ILearnerStateModelApi
    {
        private readonly HttpClient _httpClient;
        private readonly ILogger<LearnerStateModelApi> _logger;
        /// <summary>
        /// Has no leading slash, so with a BaseAddress this path is added after the base's last
        /// slash instead of replacing its path.
        /// </summary>
        private readonly string _baseApi = "api/LearnerStateModel";
        public LearnerStateModelApi(HttpClient httpClient, ILogger<LearnerStateModelApi> logger)
        {
            _httpClient = httpClient;
            _logger = logger;
        }

        public async Task<LearnerStateModelOutput?> GetOutput(LearnerStateModelInput input)
        {
            var url = _baseApi;
            var result = await _httpClient.PostAsJsonAsync(url, input);
            if (!result.IsSuccessStatusCode)
            {
                var content = await result.Content.ReadAsStringAsync();
                _logger.LogError(new Exception(content), "Could not get learner state model.");
                return null;
            }
            // Newtonsoft.Json reads the reply here rather than System.Text.Json, so its rules for
            // property names and converters apply; a body of null yields null.
            var output = JsonConvert.DeserializeObject<LearnerStateModelOutput>(await result.Content.ReadAsStringAsync()); 
            return output;
        }
    }
}

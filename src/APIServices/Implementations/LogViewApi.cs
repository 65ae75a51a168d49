/*
 * Fetches recent log entries from the LogView endpoint, with the count and minimum severity placed
 * in the path.
 */
using APIServices.Interfaces;
using Marvin.Models.Dtos;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace APIServices.Implementations
{
    public class LogViewApi : ILogViewApi
    {
        private HttpClient _httpClient;

        public LogViewApi(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }


        /// <summary>
        /// Retrieves the N most recent Azure logs with at least the given severity level
        /// </summary>
        public async Task<List<AzureLogInformationDto>> GetRecentAzureLogs(int logAmount, int minimumSeverityLevel)
        {
            // Both numbers go into the path as given: logAmount 50 with minimumSeverityLevel 2
            // requests api/LogView/RecentAzureLogs/50/Severity/2; a failed status throws from
            // GetFromJsonAsync.
            var url = $"api/LogView/RecentAzureLogs/{logAmount}/Severity/{minimumSeverityLevel}";
            var result = await _httpClient.GetFromJsonAsync<List<AzureLogInformationDto>>(url);
            return result;
        }
    }
}

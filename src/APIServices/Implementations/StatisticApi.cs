/*
 * Reads progress-page statistics, either for everything or for one organization, from the
 * statistic endpoints.
 */
using APIServices.Interfaces;
using Marvin.Models.Dtos;
using System.Net.Http.Json;

namespace APIServices.Implementations;
public class StatisticApi : IStatisticApi
{
    private readonly HttpClient _httpClient;

    public StatisticApi(HttpClient httpClient)
    {
        _httpClient = httpClient;
    }

    public async Task<List<ProgressPageDto>?> GetAllStatistic()
    {
        var url = "/api/Statistic/GetAllStatistic";

        return await _httpClient.GetFromJsonAsync<List<ProgressPageDto>>(url);
    }

    public async Task<List<ProgressPageDto>?> GetStatisticForOrganization(int organizationId)
    {
        // The id is joined by concatenation, so organizationId 12 requests
        // /api/Statistic/GetStatisticForOrganization/12; a non-success status throws.
        var url = $"/api/Statistic/GetStatisticForOrganization/" + organizationId;
        return await _httpClient.GetFromJsonAsync<List<ProgressPageDto>>(url);
    }
}

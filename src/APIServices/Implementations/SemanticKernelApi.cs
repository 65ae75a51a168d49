/*
 * Calls the semantic kernel endpoint to ask a question about a course's content and to trigger
 * data preparation for a course. Both calls return the raw response body as a string, with no JSON
 * parsing.
 */
using APIServices.Interfaces;
using APIServices.Models;
using Microsoft.Extensions.Logging;
using System.Net.Http.Json;

namespace APIServices.Implementations;
public class SemanticKernelApi : ISemanticKernelApi
{
    private readonly HttpClient _httpClient;
    private readonly ILogger<SemanticKernelApi> _logger;
    private readonly string _baseApi = "api/SemanticKernel";

    public SemanticKernelApi(HttpClient httpClient, ILogger<SemanticKernelApi> logger, AppSettings appSettings)
    {
        _httpClient = httpClient;
        _logger = logger;
    }

    public async Task<string> GetAnswer(int courseId, int contentVariant, string query)
    {
        // EscapeDataString encodes spaces, ampersands and similar characters so the query stays
        // one parameter, and a null query is sent as an empty value. GetStringAsync throws on a
        // non-success status.
        var url = $"{_baseApi}?courseId={courseId}&contentVariant={contentVariant}&query={Uri.EscapeDataString(query ?? "")}";

        var result = await _httpClient.GetStringAsync(url);
        return result;
    }

    /// <summary>
    /// Posts the course id and optional variant as JSON to the base path; the variant is null when
    /// not given, and a failing status throws before the body is read.
    /// </summary>
    public async Task<string> PrepareData(int courseId, int? contentVariant = null)
    {
		var url = _baseApi;
        SemanticKernelInputModel inputModel = new SemanticKernelInputModel()
        {
            CourseId = courseId,
            ContentVariant = contentVariant,
        };

        HttpResponseMessage response = await _httpClient.PostAsJsonAsync(url, inputModel);
        response.EnsureSuccessStatusCode();

        var res = await response.Content.ReadAsStringAsync();

        return res;

    }
}

/// <summary>
/// Request body for PrepareData; ContentVariant is nullable so a course can be prepared without
/// naming a variant.
/// </summary>
public class SemanticKernelInputModel
{
    public int CourseId { get; set; }

    public int? ContentVariant { get; set; }
}

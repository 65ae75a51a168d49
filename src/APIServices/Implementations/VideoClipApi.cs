/*
 * Packages a recorded clip with its timing and posts it as JSON to api/VideoClip, throwing if the
 * server rejects it.
 */
using System.Net;
using System.Net.Http.Json;
using APIServices.Interfaces;
using Marvin.Models.Dtos;
using Marvin.Models.InputModels;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;

namespace APIServices.Implementations;

public class VideoClipApi: IVideoClipApi
{
    private readonly HttpClient _httpClient;
    private readonly ILogger<VideoClipApi> _logger;
    private readonly string baseApi = "api/VideoClip";

    public VideoClipApi(HttpClient httpClient, ILogger<VideoClipApi> logger)
    {
        _httpClient = httpClient;
        _logger = logger;
    }

    public async Task UploadClip(byte[] file, DateTime start, DateTime end, int userId, int courseId, int contentId)
    {
        DateTime now = DateTime.UtcNow;
        TimeSpan timeSpan = TimeZoneInfo.Local.GetUtcOffset(now);
        // Client timestamps set the duration, while server-side times are anchored to upload time
        // in UTC; e.g. start 10:00:00 and end 10:00:05 give ms 5000, so with now at 12:00:05 UTC
        // ServerStartTime is 12:00:00.
        double ms = end.Subtract(start).TotalMilliseconds;
        // Aifeatimestamp shifts start by the machine's current UTC offset, e.g. 10:00:00 with
        // +01:00 becomes 11:00:00.
        var videoClipDto = new VideoClipDto()
        {
            VideoClip = file,
            CourseId = courseId,
            UserId = userId,
            ContentId = contentId,
            StartTime = start,
            EndTime = end,
            ServerStartTime = now.Subtract(TimeSpan.FromMilliseconds(ms)),
            ServerEndTime = now,
            FileSize = file.Length,
            ProcessedByAifea = 0,
            VideoPath = "/",
            Aifeatimestamp = start.Add(timeSpan),
            AifeaelapsedTime = ms
        };
        var result = await _httpClient.PostAsJsonAsync(baseApi, videoClipDto);
        
        // A 400 is logged and rethrown as HttpRequestException carrying the body and status; other
        // failures throw from EnsureSuccessStatusCode.
        if (result.StatusCode == HttpStatusCode.BadRequest)
        {
            string error = await result.Content.ReadAsStringAsync();
            _logger.LogError(new Exception(error), "Could not upload video");
            throw new HttpRequestException(error, null, result.StatusCode);
        }
        result.EnsureSuccessStatusCode();
    }
}

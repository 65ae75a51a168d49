/*
 * Answers webcam questions: whether a user has accepted the active webcam agreement, fetched from
 * api/Agreements, and two display settings read once from AppSettings at construction and returned
 * without any request.
 */
using System.Net.Http.Json;
using APIServices.Models;
using Marvin.Models.Dtos;
using Marvin.Models.InputModels;
using Microsoft.Extensions.Logging;
using APIServices.Interfaces;


namespace APIServices.Implementations
{
    public class WebCamApi: IWebCamApi
    {
        private readonly HttpClient _httpClient;
        private readonly string _baseApi = "api/Agreements";
        private readonly string _agreementType;
        private readonly string _showPreview;
        private readonly string _inactivityTimeout;

        public WebCamApi(HttpClient httpClient, ILogger<AgreementApi> logger, AppSettings appSettings)
        {
            _httpClient = httpClient;
            _agreementType = "webcam";
            _showPreview = appSettings.ShowWebCamPreview;
            _inactivityTimeout = appSettings.InactivityTimeOut;
        }

        public async Task<bool> hasUserAllowedWebcam(int userId)
        {
            // e.g. userId 5 gives api/Agreements/types/webcam/users/5/acceptedactive, whose body
            // must be a JSON boolean.
            string request = _baseApi + "/types/" + _agreementType + "/users/" + userId + "/acceptedactive";
            return await _httpClient.GetFromJsonAsync<bool>(request);
        }

        public async Task<string?> getShowWebcamPreview()
        {
            await Task.Delay(0);
            // A null setting falls back to a fixed default; the same holds for the timeout below.
            return _showPreview ?? "2";
        }
        
        public async Task<string?> getInactivityTimeout()
        {
            await Task.Delay(0);
            return _inactivityTimeout ?? "60000";
        }
    }
}

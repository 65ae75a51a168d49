/*
 * Wraps the organizations REST endpoints for a client: each method builds a URL under
 * /api/organizations, sends one request through the injected HttpClient and maps the JSON reply to
 * DTOs. Reads rely on GetFromJsonAsync, which throws on a non-success status. The write and remove
 * calls share one pattern: a 400 reply has its body logged as an error, then
 * EnsureSuccessStatusCode throws. AddOrganizationCourse and DeleteOrganization differ, returning
 * null or false on a 400. Users, agreements and courses are linked to an organization by posting
 * to a path that carries both ids, and unlinked by deleting that same path.
 */
using APIServices.Interfaces;
using APIServices.Models;
using Marvin.Models;
using Marvin.Models.Dtos;
using Marvin.Models.InputModels;
using Microsoft.Extensions.Logging;
using System.Collections.Generic;
using System.Net.Http.Json;

namespace APIServices.Implementations
{
    public class OrganizationApi : IOrganizationApi
    {
        /// <summary>
        /// Used for every request; relative URLs resolve against its BaseAddress, so a client
        /// without one throws before sending.
        /// </summary>
        private readonly HttpClient _httpClient;
        private readonly ILogger<CourseApi> _logger;
        private readonly string baseApiUrl = "/api/organizations";

        public OrganizationApi(HttpClient httpClient, ILogger<CourseApi> logger)
        {
            _httpClient = httpClient;
            _logger = logger;
        }

        /// <summary>
        /// Returns null only when the body is the JSON literal null; a non-success status throws
        /// HttpRequestException instead.
        /// </summary>
        public async Task<List<OrganizationDto>?> GetAllOrganizations()
        {
            var url = baseApiUrl;
            return await _httpClient.GetFromJsonAsync<List<OrganizationDto>?>(url);
        }
        public async Task<OrganizationDto?> GetOrganization(int orgId)
        {
            var url = $"{baseApiUrl}/{orgId}";
            return await _httpClient.GetFromJsonAsync<OrganizationDto>(url);
        }
        /// <summary>
        /// The users, agreements and courses reads use /api/organizations/{orgId}/{plural}, so
        /// orgId 7 gives /api/organizations/7/courses; the link and unlink calls use the singular
        /// segment instead.
        /// </summary>
        public async Task<List<UserInfoDto>?> GetOrganizationUsers(int orgId)
        {
            var url = $"{baseApiUrl}/{orgId}/users";
            return await _httpClient.GetFromJsonAsync<List<UserInfoDto>?>(url);
        }
        public async Task<List<AgreementDto>?> GetOrganizationAgreements(int orgId)
        {
            var url = $"{baseApiUrl}/{orgId}/agreements";
            return await _httpClient.GetFromJsonAsync<List<AgreementDto>?>(url);
        }
        public async Task<List<CourseDto>?> GetOrganizationCourses(int orgId)
        {
            var url = $"{baseApiUrl}/{orgId}/courses";
            return await _httpClient.GetFromJsonAsync<List<CourseDto>?>(url);
        }

        /// <summary>
        /// The creator's id, not an organization id, fills the path segment, so creatorId 3 posts
        /// to /api/organizations/3; the new organization's data travels in the JSON body.
        /// </summary>
        public async Task<OrganizationDto?> AddOrganization(OrganizationInputModel newOrg, int creatorId)
        {
            var url = $"{baseApiUrl}/{creatorId}";
            var response = await _httpClient.PostAsJsonAsync(url, newOrg);
            // Reading the body here lets the server's message reach the log before the status
            // check below throws.
            if (response.StatusCode == System.Net.HttpStatusCode.BadRequest)
            {
                var message = await response.Content.ReadAsStringAsync();
                _logger.LogError(new Exception(message), "Could not add new organization");
            }

            // Throws HttpRequestException for the 400 just logged and for any other non-success
            // status, so the DTO is only read from a successful reply.
            response.EnsureSuccessStatusCode();
            var resultOrganization = await response.Content.ReadFromJsonAsync<OrganizationDto>();
            return resultOrganization;
        }

        /// <summary>
        /// Links userId to orgId through /api/organizations/{orgId}/user/{userId}, with the link
        /// details in the JSON body; RemoveOrganizationUser sends DELETE to the same path to undo
        /// it.
        /// </summary>
        public async Task<OrganizationUserDto?> AddOrganizationUser(int orgId, int userId, OrganizationUserInputModel newOrgUser)
        {
            var url = $"{baseApiUrl}/{orgId}/user/{userId}";
            var response = await _httpClient.PostAsJsonAsync(url, newOrgUser);
            if (response.StatusCode == System.Net.HttpStatusCode.BadRequest)
            {
                var message = await response.Content.ReadAsStringAsync();
                _logger.LogError(new Exception(message), "Could not attach user to organization");
            }

            response.EnsureSuccessStatusCode();
            var resultOrgUser = await response.Content.ReadFromJsonAsync<OrganizationUserDto>();
            return resultOrgUser;
        }

        public async Task<OrganizationAgreementDto?> AddOrganizationAgreement(int orgId, int agreementId, OrganizationAgreementInputModel newOrgAgreement)
        {
            var url = $"{baseApiUrl}/{orgId}/agreement/{agreementId}";
            var response = await _httpClient.PostAsJsonAsync(url, newOrgAgreement);
            if (response.StatusCode == System.Net.HttpStatusCode.BadRequest)
            {
                var message = await response.Content.ReadAsStringAsync();
                _logger.LogError(new Exception(message), "Could not attach agreement to organization");
            }

            response.EnsureSuccessStatusCode();
            var resultOrgAgreement = await response.Content.ReadFromJsonAsync<OrganizationAgreementDto>();
            return resultOrgAgreement;
        }

        public async Task<OrganizationCourseDto> AddOrganizationCourse(int orgId, int courseId, OrganizationCourseInputModel newOrgCourse)
        {
            var url = $"{baseApiUrl}/{orgId}/course/{courseId}";
            var response = await _httpClient.PostAsJsonAsync(url, newOrgCourse);
            if (response.StatusCode == System.Net.HttpStatusCode.BadRequest)
            {
                var message = await response.Content.ReadAsStringAsync();
                _logger.LogError(new Exception(message), "Could not attach course to organization");
                // Here a 400 yields null instead of an exception, so callers must check for null;
                // other failure statuses still throw at the next step.
                return null;
            }

            response.EnsureSuccessStatusCode();
            var resultOrgCourse = await response.Content.ReadFromJsonAsync<OrganizationCourseDto>();
            return resultOrgCourse;
        }
        /// <summary>
        /// Sends PUT to the same path that GetOrganization and DeleteOrganization use, carrying the
        /// fields in editedOrg.
        /// </summary>
        public async Task<OrganizationDto?> EditOrganization(int orgId, OrganizationInputModel editedOrg)
        {
            var url = $"{baseApiUrl}/{orgId}";
            var response = await _httpClient.PutAsJsonAsync(url, editedOrg);
            if (response.StatusCode == System.Net.HttpStatusCode.BadRequest)
            {
                var message = await response.Content.ReadAsStringAsync();
                _logger.LogError(new Exception(message), $"Could not edit organization with id: {orgId}");
            }

            response.EnsureSuccessStatusCode();
            var resultOrganization = await response.Content.ReadFromJsonAsync<OrganizationDto>();
            return resultOrganization;
        }
        public async Task<bool> DeleteOrganization(int orgId)
        {
            var url = $"{baseApiUrl}/{orgId}";
            var response = await _httpClient.DeleteAsync(url);
            if (response.StatusCode == System.Net.HttpStatusCode.BadRequest)
            {
                var message = await response.Content.ReadAsStringAsync();
                _logger.LogError(new Exception(message), $"Could not delete organization with id: {orgId}");
                // A 400 maps to false and any other failure throws below, so true means the server
                // returned a success status.
                return false;
            }
            response.EnsureSuccessStatusCode();
            return true;
        }

        /// <summary>
        /// Returns no value: success is silent, and every non-success status, a logged 400
        /// included, surfaces as HttpRequestException.
        /// </summary>
        public async Task RemoveOrganizationUser(int orgId, int userId)
        {
            var url = $"{baseApiUrl}/{orgId}/user/{userId}";
            var response = await _httpClient.DeleteAsync(url);
            if (response.StatusCode == System.Net.HttpStatusCode.BadRequest)
            {
                var message = await response.Content.ReadAsStringAsync();
                _logger.LogError(new Exception(message), $"Could not remove user id: {userId} from organization with id: {orgId}");
            }
            response.EnsureSuccessStatusCode();
        }
        public async Task RemoveOrganizationAgreement(int orgId, int agreementId)
        {
            var url = $"{baseApiUrl}/{orgId}/agreement/{agreementId}";
            var response = await _httpClient.DeleteAsync(url);
            if (response.StatusCode == System.Net.HttpStatusCode.BadRequest)
            {
                var message = await response.Content.ReadAsStringAsync();
                _logger.LogError(new Exception(message), $"Could not remove agreement id: {agreementId} from organization with id: {orgId}");
            }
            response.EnsureSuccessStatusCode();
        }
        public async Task RemoveOrganizationCourse(int orgId, int courseId)
        {
            var url = $"{baseApiUrl}/{orgId}/course/{courseId}";
            var response = await _httpClient.DeleteAsync(url);
            if (response.StatusCode == System.Net.HttpStatusCode.BadRequest)
            {
                var message = await response.Content.ReadAsStringAsync();
                _logger.LogError(new Exception(message), $"Could not remove course id: {courseId} from organization with id: {orgId}");
            }
            response.EnsureSuccessStatusCode();
        }
    }
}

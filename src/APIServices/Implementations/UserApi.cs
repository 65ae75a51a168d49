/*
 * Wraps the user endpoints of a backend HTTP API for the client side: each method builds a
 * relative path from its ids, sends or reads JSON through the injected HttpClient, and hands back
 * the deserialized result. The shared client and a Serilog logger are the only state. Writes check
 * the status with EnsureSuccessStatusCode, so a failed call surfaces as an HttpRequestException.
 * The edit, access-update and add calls first log the body of a 400 reply.
 */
using System.Net;
using System.Net.Http.Json;
using APIServices.Implementations;
using APIServices.Interfaces;
using Marvin.Models.Dtos;
using Marvin.Models.InputModels;
using Serilog;

namespace APIServices.Implementations
{
    public class UserApi : IUserApi
    {
        /// <summary>
        /// Relative paths below resolve against this client's BaseAddress, so it must be configured
        /// before any call.
        /// </summary>
        private readonly HttpClient _httpClient;
        private readonly ILogger _logger = Log.ForContext<UserApi>();

        public UserApi(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        public async Task<LSMUserSessionDto> StartSession(int userId, UserSessionInputModel userSessionInputModel)
        {
            // The user id travels in the path and the session data as the JSON body; e.g. userId 7
            // posts to api/Users/StartSession/7.
            var result = await _httpClient.PostAsJsonAsync("api/Users/StartSession/" + userId, userSessionInputModel);
            result.EnsureSuccessStatusCode();
            return await  result.Content.ReadFromJsonAsync<LSMUserSessionDto>();
        }


        public async Task<List<UserBadgeDto>> GetUserBadges(int userId)
        {
            string request = $"api/Users/{userId}/UserBadge";
            // GetFromJsonAsync throws on a non-success status and yields null when the body is
            // JSON null.
            return await _httpClient.GetFromJsonAsync<List<UserBadgeDto>>(request);
        }
        
        public async Task<UserDetailsDto> GetUserDetails(int userId)
        {
            string request = $"api/Users/{userId}/UserDetails";
            return await _httpClient.GetFromJsonAsync<UserDetailsDto>(request);
        }

        public async Task AddUserBadge(UserBadgeInputModel userBadgeInput)
        {
            var result = await _httpClient.PostAsJsonAsync("api/Users/UserBadge", userBadgeInput);
            result.EnsureSuccessStatusCode();
        }
        public async Task AddOrUpdateUserDetails(UserDetailsInputModel userDetailsInput)
        {
            var result = await _httpClient.PostAsJsonAsync("api/Users/UserDetails", userDetailsInput);
            result.EnsureSuccessStatusCode();
        }

        public async Task<List<UserInfoDto>?> GetAllUsers()
        {
            return await _httpClient.GetFromJsonAsync<List<UserInfoDto>>("api/Users/AllUsers");
        }

        public async Task<List<UserInfoDto>> GetAllUsersForOrganization(int organizationId)
        {
            return await _httpClient.GetFromJsonAsync<List<UserInfoDto>>("api/Users/AllUsersForOrganization/" + organizationId);
        }

        public async Task<int> GetOrganizationIdForUser(int userId)
        {
            // The body must be a bare JSON number; anything else fails deserialization.
            return await _httpClient.GetFromJsonAsync<int>("api/Users/GetOrganizationIdForUser/" + userId);
        }

        public async Task<UserInfoDto?> GetCurrentUser()
        {
            return await _httpClient.GetFromJsonAsync<UserInfoDto>("api/Users/CurrentUser");
        }

        public async Task<UserInfoDto?> GetUser(string email)
        {
            return await _httpClient.GetFromJsonAsync<UserInfoDto>("api/Users/User/" + email);
        }

        public async Task<UserInfoDto?> GetUserById(int userId)
        {
            var request  = $"api/Users/UserId/{userId}";
            return await _httpClient.GetFromJsonAsync<UserInfoDto>(request);
        }
        
        public async Task<List<UserInfoDto>?> GetUsersAllowedAccess()
        {
            return await _httpClient.GetFromJsonAsync<List<UserInfoDto>>("api/Users/UsersAllowedAccess");
        }

        public async Task EditUser(int userId, UserInputModel user)
        {
            string request = $"api/Users/User/{userId}";
            var result = await _httpClient.PutAsJsonAsync(request, user);
            
            // A 400 reply's body is read and logged before the status check below throws, so the
            // server's message is kept while the caller still sees the failure; other error codes
            // throw without their body being logged.
            if (result.StatusCode == HttpStatusCode.BadRequest)
            {
                string error = await result.Content.ReadAsStringAsync();
                _logger.Error(new Exception(error), "Could not edit user");
            }
            result.EnsureSuccessStatusCode();
        }

        public async Task UpdateLMSUserAccess(UserInfoDto user)
        {
            // The leading slash makes this path resolve from the host root rather than under any
            // path segment in BaseAddress; the same DTO supplies both the id in the path and the
            // request body.
            string request = "/api/Users/Access/" + user.UserID;
            var result = await _httpClient.PutAsJsonAsync(request, user);
            
            if (result.StatusCode == HttpStatusCode.BadRequest)
            {
                string error = await result.Content.ReadAsStringAsync();
                _logger.Error(new Exception(error), "Could not update user with these parameters.");
            }
            result.EnsureSuccessStatusCode();
        }

        public async Task<string> DeleteUser(int userId)
        {
            string request = "/api/Users/DeleteUser/" + userId;

            // The delete is issued as a GET, and the plain-text reply body is returned to the
            // caller only after a success status.
            var responseMessage = await _httpClient.GetAsync(request);
            responseMessage.EnsureSuccessStatusCode();

            return await responseMessage.Content.ReadAsStringAsync();
        }

        public async Task<UserInfoDto> AddUser(RegisterParameters registerParameters)
        {
            var result = await _httpClient.PostAsJsonAsync("api/Users", registerParameters);
            
            if (result.StatusCode == HttpStatusCode.BadRequest)
            {
                string error = await result.Content.ReadAsStringAsync();
                _logger.Error(new Exception(error), "Could not add user with these parameters.");
            }
            result.EnsureSuccessStatusCode();
            
            // Reached only on success; the created user is read back from the response body.
            return await result.Content.ReadFromJsonAsync<UserInfoDto>();
        }
    }
}

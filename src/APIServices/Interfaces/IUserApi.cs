/*
 * Declares the user client contract that UserApi implements over HTTP and UserInfoCache consumes
 * through GetCurrentUser and StartSession; lookups return nullable results, while in UserApi
 * edits, access updates and additions return only on success.
 */
using Marvin.Models.Dtos;
using Marvin.Models.InputModels;

namespace APIServices.Interfaces
{
    public interface IUserApi
    {
        Task<LSMUserSessionDto> StartSession(int userId, UserSessionInputModel userSessionInputModel);
        
        Task<List<UserBadgeDto>?> GetUserBadges(int userId);
        Task<UserDetailsDto?> GetUserDetails(int userId);
        Task AddUserBadge(UserBadgeInputModel userBadgeInput);
        Task AddOrUpdateUserDetails(UserDetailsInputModel userDetailsInput);
        Task<List<UserInfoDto>?> GetAllUsers();
        Task<List<UserInfoDto>?> GetAllUsersForOrganization(int organizationId);
        Task<int> GetOrganizationIdForUser(int userId);
        Task<UserInfoDto?> GetCurrentUser();
        Task<UserInfoDto?> GetUser(string email);
        Task<UserInfoDto?> GetUserById(int userId);
        Task<List<UserInfoDto>?> GetUsersAllowedAccess();
        Task EditUser(int userId, UserInputModel user);
        Task UpdateLMSUserAccess(UserInfoDto user);
        /// <summary>
        /// UserApi returns the server's reply text here.
        /// </summary>
        Task<string?> DeleteUser(int userId);
        Task<UserInfoDto> AddUser(RegisterParameters registerParameters);

    }
}

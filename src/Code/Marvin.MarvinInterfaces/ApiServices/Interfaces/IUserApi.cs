using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Marvin.Models;
using Marvin.Models.Dtos;
using Marvin.Models.InputModels;

#nullable enable
namespace APIServices.Interfaces
{
    public interface IUserApi
    {
        Task<List<UserInfoDto>> GetAllUsers();
        Task<List<UserInfoDto>> GetAllUsersForOrganization(int organizationId);
        Task<int> GetOrganizationIdForUser(int userId);
        Task<UserInfoDto> GetCurrentUser();
        Task<UserInfoDto> GetUser(string email);
        Task<UserInfoDto> GetUserById(int userId);
        Task<List<UserInfoDto>> GetUsersAllowedAccess();
        Task EditUser(int userId, UserInputModel user);
        Task UpdateLMSUserAccess(UserInfoDto user);
        Task<string> DeleteUser(int userId);
        Task<UserInfoDto> AddUser(RegisterParameters registerParameters);
        Task<LSMUserSessionDto> StartSession(int userId, UserSessionInputModel userSessionInputModel);
        Task AddUserBadge(UserBadgeInputModel userBadgeInput);
        Task AddOrUpdateUserDetails(UserDetailsInputModel userDetailsInput);
        Task<List<UserBadgeDto>> GetUserBadges(int userId);

        Task<UserDetailsDto> GetUserDetails(int userId);
    }
}

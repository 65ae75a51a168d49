/*
 * Keeps the current user and session in memory around IUserApi: GetUserInfo fetches the current
 * user once and reuses it, UpdateUserInfo forces a fresh fetch, and StartSession stores the
 * session the API returns in UserSession.
 */
using System.Threading.Tasks;
using Marvin.Models.Dtos;
using Marvin.Models.InputModels;
using APIServices.Interfaces;

namespace APIServices.Implementations
{
    public class UserInfoCache
    {
        private UserInfoDto _userInfoCache = null;
        private readonly IUserApi _userApi;

        public LSMUserSessionDto UserSession { get; set; }

        public UserInfoCache(IUserApi userApi)
        {
            _userApi = userApi;
        }

        public async Task<UserInfoDto> GetUserInfo()
        {
            // A null result is not treated as cached, so each later call asks the API again until
            // a user comes back.
            if (_userInfoCache != null)
                return _userInfoCache;

            _userInfoCache = await _userApi.GetCurrentUser();

            return _userInfoCache;
        }

        public async Task<UserInfoDto> UpdateUserInfo()
        {
            _userInfoCache = await _userApi.GetCurrentUser();

            return _userInfoCache;
        }

        public async Task StartSession(int userId, UserSessionInputModel userSessionInputModel)
        {
            UserSession = await _userApi.StartSession(userId, userSessionInputModel);
        }
    }
}

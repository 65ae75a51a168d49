using System.Threading.Tasks;

#nullable enable
namespace APIServices.Interfaces
{
    /// <summary>
    /// Both settings come back as strings. The tests expect "2" and "60000" when the app settings
    /// leave them unset.
    /// </summary>
    public interface IWebCamApi
    {
       /// <summary>
       /// Returns bool depending on if user has allowed webcam
       /// </summary>
       Task<bool> hasUserAllowedWebcam(int userId); 
         /// <summary>
         /// Gets the setting for the webcam preview
         /// </summary>
         Task<string> getShowWebcamPreview();
            /// <summary>
            /// Gets the inactivity timeout
            /// </summary>
        Task<string> getInactivityTimeout();
    }
}

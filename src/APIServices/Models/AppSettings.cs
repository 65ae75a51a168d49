/*
 * Settings bound as strings, including flags and timeouts, so callers parse them; AgreementApi
 * reads AgreementUri as its default agreement type.
 */
namespace APIServices.Models
{
    public class AppSettings
    {
        public string UseWebCam { get; set; }
        public string ShowWebCamPreview { get; set; }
        public string InactivityTimeOut { get; set; }
        public string DeployingToDev { get; set; }
        public string ApiUrl { get; set; }
        public string DevApiUrl { get; set; }
        public string ProdApiUrl { get; set; }
        public string LocalApiUrl { get; set; }
        public string AgreementUri { get; set; }

        public string QuizGameUri {  get; set; }
    }
}

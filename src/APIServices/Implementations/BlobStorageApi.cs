/*
 * Calls the file endpoints to list, upload, download and delete course, user and logo images
 * through the injected HttpClient. Image uploads report success as a bool and do not throw on a
 * non-success status. Listing, download and logo upload let HttpClient exceptions reach the
 * caller. Paths starting with a slash resolve from the host root, and the others resolve against
 * the BaseAddress path.
 */
using APIServices.Interfaces;
using Marvin.Models.Dtos;
using Marvin.Models.InputModels;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace APIServices.Implementations
{
    public class BlobStorageApi : IBlobStorageApi
    {
        private readonly HttpClient _httpClient;

        public BlobStorageApi(HttpClient httpClient)
        {
            this._httpClient = httpClient;
        }

        public async Task<List<CourseBlobPathDto>> GetCourseBlobPathDtos(int courseId)
        {
            var requestUri = $"/api/Files/GetCourseBlobs/{courseId}";
            return await _httpClient.GetFromJsonAsync<List<CourseBlobPathDto>>(requestUri);
        }

        public async Task<bool> UploadImages(int courseId, ImageInputModel image)
        {     
            
            var requestUri = $"api/Files/Save/{courseId}";
            var response = await _httpClient.PostAsJsonAsync(requestUri, image);
            return response.IsSuccessStatusCode;
        }

        public async Task<byte[]> DownloadImage(string courseId, string fileName, bool isTile)
        {
            // isTile is formatted into the path as True or False.
            var requestUri = $"/api/Files/Download/{courseId}/{fileName}/{isTile}";
            return await _httpClient.GetByteArrayAsync(requestUri);
        }

        public async Task<bool> UploadUserImage(int userId, ImageInputModel image)
        {
            var requestUri = $"api/Files/SaveUserImage/{userId}";
            var response = await _httpClient.PostAsJsonAsync(requestUri, image);
            return response.IsSuccessStatusCode;
        }
        public async Task<bool> UploadCourseImage(int courseId, ImageInputModel image)
        {
            var requestUri = $"api/Files/SaveCourseTileImage/{courseId}";
            var response = await _httpClient.PostAsJsonAsync(requestUri, image);
            return response.IsSuccessStatusCode;
        }

        /// <summary>
        /// blobPath travels as the JSON body and isTile in the path. The result is true only if the
        /// status is success and the body parses as true; a success body that bool.Parse cannot
        /// read throws FormatException.
        /// </summary>
        public async Task<bool> DeleteCourseImage(int courseId, string blobPath, string isTile)
        {
            var requestUri = $"api/Files/Delete/{courseId}/{isTile}";
            var response = await _httpClient.PostAsJsonAsync(requestUri, blobPath);
            return response.IsSuccessStatusCode && bool.Parse(await response.Content.ReadAsStringAsync());
        }

        /// <summary>
        /// Unlike the other uploads, this throws on a non-success status and returns the response
        /// body as text.
        /// </summary>
        public async Task<string> UploadLogo(string orgGuid, ImageInputModel imageInputModel)
        {
            var requestUri = "/api/Files/UploadLogo/" + orgGuid;
            HttpResponseMessage response = await _httpClient.PostAsJsonAsync(requestUri, imageInputModel);
            response.EnsureSuccessStatusCode();

            return await response.Content.ReadAsStringAsync();
        }
    }

}

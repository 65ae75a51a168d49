/*
 * Declares blob storage calls for course, user and logo images: listing a course's blob paths,
 * uploading, downloading raw bytes and deleting, with most writes reporting success as a bool.
 */
using Marvin.Models.Dtos;
using Marvin.Models.InputModels;

namespace APIServices.Interfaces
{
    public interface IBlobStorageApi
    {
        Task<List<CourseBlobPathDto>?> GetCourseBlobPathDtos(int courseId);
        Task<string?> UploadLogo(string orgGuid, ImageInputModel imageInputModel);
        Task<bool> UploadImages(int courseId, ImageInputModel image);
        Task<byte[]?> DownloadImage(string courseId, string fileName,bool isTile);
        Task<bool> UploadUserImage(int userId, ImageInputModel image);
        Task<bool> UploadCourseImage(int courseId, ImageInputModel image);
        Task<bool> DeleteCourseImage(int courseId, string blobPath, string isTile);
    }
}

using System;
using System.Threading.Tasks;
using Marvin.Models.BlobStorage;

#nullable enable
namespace APIServices.Interfaces
{
    public interface IVideoClipApi
    {
       Task UploadClip(byte[] file, DateTime start, DateTime end, int userId, int courseId, int contentId); 
    }
}

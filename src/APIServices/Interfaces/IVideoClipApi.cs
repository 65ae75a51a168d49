/*
 * Declares uploading a clip's raw bytes together with its start and end times and its user, course
 * and content ids.
 */
using System;
using System.Threading.Tasks;

#nullable enable
namespace APIServices.Interfaces
{
    public interface IVideoClipApi
    {
       Task UploadClip(byte[] file, DateTime start, DateTime end, int userId, int courseId, int contentId); 
    }
}

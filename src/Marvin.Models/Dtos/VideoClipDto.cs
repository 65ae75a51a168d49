/*
 * Holds a clip's raw bytes with its course, user and content ids, client and server start and end
 * times, size, path and the Aifea fields.
 */
using System;

namespace Marvin.Models.Dtos
{
    public class VideoClipDto
    {
        public byte[] VideoClip { get; set; }
        public int CourseId { get; set; }
        public int UserId { get; set; }
        public int ContentId { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public DateTime ServerStartTime { get; set; }
        public DateTime ServerEndTime { get; set; }
        /// <summary>
        /// FileSize is set separately and is not computed from the VideoClip array's length here.
        /// </summary>
        public int FileSize { get; set; }
        public int ProcessedByAifea { get; set; }
        public string VideoPath { get; set; }
        public DateTime Aifeatimestamp { get; set; }
        public double AifeaelapsedTime { get; set; }
    }
}

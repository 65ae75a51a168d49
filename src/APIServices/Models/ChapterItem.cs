/*
 * Chapter entry of a course outline: visited flag, title, icon and its course node.
 */
using Marvin.Models.Dtos;

namespace APIServices.Models
{
    public class ChapterItem
    {

        public bool HasVisited { get; set; }

        public string Title { get; set; }

        public string Icon { get; set; }
        

        public CourseNodeDto Node { get; set; }
    }

}

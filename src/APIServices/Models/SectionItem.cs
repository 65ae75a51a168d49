/*
 * Course outline section: visited flag, title, its course node and the chapters under it.
 */
using Marvin.Models.Dtos;
using System.Collections.Generic;

namespace APIServices.Models
{
    public class SectionItem
    {

        public bool HasVisited { get; set; }

        public string Title { get; set; }

        public CourseNodeDto Node { get; set; }

        public List<ChapterItem> Chapters { get; set; }
    }

}

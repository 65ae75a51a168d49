/*
 * Display row for a course node with timing, hierarchy, publish count, a manage route and its
 * contents.
 */
using Marvin.Models.Dtos;
using System;
using System.Collections.Generic;

namespace APIServices.Models
{
    public class CourseNodesDisplay
    {
        public int CourseNodeId { get; set; }
        public string Title { get; set; }
        public int EstimatedViewTime { get; set; }
        public DateTime CreateTime { get; set; }
        public DateTime LastUpdateTime { get; set; }
        public string NodeHierarchyId { get; set; }
        public int NumberOfPublished { get; set; }
        public string ManageRoute { get; set; }

        /// <summary>
        /// Starts as an empty list, so a fresh instance can be added to without a null check.
        /// </summary>
        public List<ContentDto> ContentDtos { get; set; } = new List<ContentDto>();
    }
}

/*
 * Links a user to a course with an enrollment start time; GroupId is nullable, so it may be
 * absent.
 */
using System;

namespace Marvin.Models.InputModels
{
    public class UserCoursesInputModel
    {
        public int UserId { get; set; }
        public int CourseId { get; set; }
        public DateTime EnrollStart { get; set; }
        public int? GroupId { get; set; }
    }
}

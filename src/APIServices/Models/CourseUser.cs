/*
 * Links a user, and optionally a group, to a course with name and mail.
 */
namespace APIServices.Models
{
    public class CourseUser
    {

        public int UserId { get; set; }

        public int? GroupId { get; set; }

        public int CourseId { get; set; }

        public string UserName { get; set; }

        public string Mail { get; set; }
    }

}

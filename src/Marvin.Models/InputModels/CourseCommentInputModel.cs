/*
 * User and node ids; the comment route takes the user id from here.
 */
namespace Marvin.Models.InputModels
{
    public class CourseCommentInputModel
    {
        public int UserId { get; set; }
        public int NodeId { get; set; }
    }
}

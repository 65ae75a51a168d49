/*
 * Five integer ids for user, course, node, content and variant, each zero until set.
 */
namespace Marvin.Models.InputModels
{
    public class UserNodeVisitInputModel
    {
        public int UserId { get; set; }
        public int CourseId { get; set; }
        public int NodeId { get; set; }
        public int ContentId { get; set; }
        public int VariantId { get; set; }
    }
}

/*
 * Tree node for a hierarchical view: id, text, a nullable parent id, and flags for children,
 * completion, expansion and publishing.
 */
namespace APIServices.Models
{
    public class TreeItem
    {
        public int Id { get; set; }

        public string Text { get; set; }

        public int? ParentIdValue { get; set; }

        public bool HasChildren { get; set; }
        public bool IsFinished { get; set; }
        public string Icon { get; set; }
        public bool Expanded { get; set; }
        public bool isPublished { get; set; }
    }



}

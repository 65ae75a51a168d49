/*
 * Data shape for a generated course, read from JSON by CourseApi.GenerateCourse: a list of nodes,
 * each with an id, text, order, title and optional parent id.
 */
using Marvin.Models.Constants;
using Newtonsoft.Json;

namespace APIServices.Implementations
{
    public class CourseFormat
    {
        public List<Nodes> Nodes { get; set; }
     
        
    }

    public class Nodes
    {
        public int Id { get; set; }
        public string Text { get; set; }
        public int Order { get; set; }
        public string Title { get; set; }
        public int? ParentIdValue { get; set; }

    }

  
        
    
}

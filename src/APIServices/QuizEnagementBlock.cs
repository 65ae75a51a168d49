/*
 * Pair of quiz and engagement values, both kept as strings.
 */
namespace APIServices
{
    public  class QuizEnagementBlock
    {
        public string Quiz { get; set; }
        public string Engagement { get; set; }
    }


}

/*
 * User and node ids; tests expect the user id in the route.
 */
namespace Marvin.Models.InputModels
{
    public class ChatBotQuestionInputModel
    {
        public int UserId { get; set; }
        public int CourseNodeId { get; set; }
    }
}

/*
 * Carries one survey question with its numeric id and the Min and Max values printed beside it.
 */
namespace Marvin.Models.Dtos
{
    public class UserEngagementSurveyDto
    {
        public int Min { get; set; }
        public int Max { get; set; }
        public string Question { get; set; }
        public string QuestionAdjective { get; set; }
        public int QuestionId { get; set; }
    }
}

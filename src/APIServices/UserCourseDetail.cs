/*
 * Keyless EF Core shape for per-user course statistics, where comments and chatbot questions
 * arrive as JSON text columns. The Deserialized properties parse that text on every access with
 * System.Text.Json and return null when the column is null.
 */
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;
using System.Text.Json.Serialization;
using System.Text.Json;


namespace APIServices
{
    [Keyless]
    public  class UserCourseDetail
    {
        public string DisplayName { get; set; }
        public int? UserId { get; set; }
        public int? CourseId { get; set; }
        public int? TotalTimeSpent { get; set; }
        public double? AverageEngagement { get; set; }
        public double? PercentageCompleted { get; set; }
        public string Comments { get; set; }
        public string UserChatBotQuestions { get; set; }
        public int? TotalCorrectAnswers { get; set; }

        /// <summary>
        /// Throws JsonException if the text is not a JSON array of comment objects; the
        /// JsonPropertyName attributes match the camelCase keys.
        /// </summary>
        public List<UserComment> DeserializedComments => Comments is null ? null : JsonSerializer.Deserialize<List<UserComment>>(Comments);
        public List<UserChatBotQuestion> DeserializedUserChatBotQuestions => UserChatBotQuestions is null ? null : JsonSerializer.Deserialize<List<UserChatBotQuestion>>(UserChatBotQuestions);
    }

    [Keyless]
    public class UserComment
    {
        [JsonPropertyName("commentId")]
        public int CommentId { get; set; }

        [JsonPropertyName("commentText")]
        public string CommentText { get; set; }
    }

    /// <summary>
    /// One chatbot exchange, read from JSON keys questionId, studentQuestion and chatBotAnswer.
    /// </summary>
    [Keyless]
    public class UserChatBotQuestion
    {

        [JsonPropertyName("questionId")]
        public int QuestionId { get; set; }

        [JsonPropertyName("studentQuestion")]
        public string StudentQuestion { get; set; }

        [JsonPropertyName("chatBotAnswer")]
        public string ChatBotAnswer { get; set; }
    }
}

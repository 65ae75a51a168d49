/*
 * Declares the asynchronous contract for reading and changing a course's nodes and their
 * per-language content, plus course comments and chatbot questions. Every member takes a course id
 * except the comment and chatbot submissions, which carry everything in their input model. Reads
 * return DTOs: single ones, lists for drop-downs, or dictionaries keyed by int. Writes take input
 * models.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Marvin.Models.Dtos;
using Marvin.Models.InputModels;

namespace APIServices.Interfaces
{
    public interface ICourseNodeApi
    {
        Task<CourseNodeDto> GetCourseNode(int courseId, int nodeId);
        Task<Dictionary<int, CourseNodeDto>> GetAllCourseNodes(int courseId);
        /// <summary>
        /// This overload adds a language string. The published-node lookups come in the same pair,
        /// with and without a language.
        /// </summary>
        Task<Dictionary<int, CourseNodeDto>> GetAllCourseNodes(int courseId, string language);
        Task<Dictionary<int, CourseNodeDto>> GetPublishedCourseNodes(int courseId);
        Task<List<ModuleDropDownDto>> GetModulesForCourse(int courseId);
        Task<List<QuizDropDownDto>> GetQuizsForCourse(int courseId);
        Task<List<NodeDropDownDto>> GetNodesForCourse(int courseId);
        Task<Dictionary<int, CourseNodeDto>> GetPublishedCourseNodes(int courseId, string language);
        Task<List<CourseCommentsDto>> GetCourseComment(int courseId, int userId, int nodeId, int contentId);
        Task<CourseNodeDto> AddCourseNode(int courseId, CourseNodeInputModel node);
        Task AddCourseNodes(int courseId, Dictionary<int, CourseNodeDto> nodeDict);
        Task<ContentDto> AddCourseNodeContent(int courseId, int nodeId, string lang, ContentInputModel content);
        Task AddCourseComment(CourseCommentInputModel comment);
        Task AddUserChatBotQuestion(ChatBotQuestionInputModel chatBotQuestionInput);
        /// <summary>
        /// Takes the whole course as a JSON string rather than an input model, and returns a list
        /// of node DTOs.
        /// </summary>
        Task<List<CourseNodeDto>> ImportCourseContentsFromJson(int courseId, string newCourseJson);
        Task<ContentDto> EditCourseNodeContent(int courseId, int nodeId, int contentId, ContentInputModel content);
        Task<CourseNodeDto> EditCourseNode(int courseId, int nodeId, CourseNodeInputModel node);
        /// <summary>
        /// Takes a dictionary of input models, unlike AddCourseNodes, which accepts a dictionary of
        /// DTOs.
        /// </summary>
        Task RearrangeCourseNodes(int courseId, Dictionary<int, CourseNodeInputModel> courseNodes);
        Task MoveCourseNode(int courseId, int nodeId, CourseNodeInputModel node);
        Task<bool> DeleteCourseNode(int courseId, int nodeId);
        Task<bool> DeleteCourseNodeContent(int courseId, int nodeId, int contentId);
    }
}

/*
 * Declares the course client contract and a three-level difficulty enum: reading courses overall,
 * by organization or by group, access checks, languages and default culture, text-based generation
 * of courses and node content, and adding, updating and deleting courses.
 */
using APIServices.Implementations;
using Marvin.Models.Constants;
using Marvin.Models.Dtos;
using Marvin.Models.InputModels;

namespace APIServices.Interfaces
{
    public enum DifficultyLevel
    {
        /// <summary>
        /// First member, so it is the enum's default value 0.
        /// </summary>
        Simple,
        Normal,
        Difficult
    }

    public interface ICourseApi
    {
        Task<List<CourseDto>?> GetCourses();
        Task<bool> isAccess(int userId, int courseId);
        Task<List<LanguageDto>> GetLanguagesList();
        Task<string?> GetDefaultCulture(int courseId);
        Task<List<CourseDto>?> GetCoursesForOrganization(int organizationId);
        Task<CourseDto?> GetCourse(int courseId);
        Task<CourseFormat?> GenerateCourse(string text);
        Task<List<CourseDropDownDto>?> GetCourseForGroup(int groupId);
        Task<string?> GenerateNodeContent(string text, ContentType contentType);

        Task<CourseDto?> AddCourse(CourseInputModel newCourse);
        Task UpdateCourse(int courseId, CourseInputModel updatedCourse);
        Task DeleteCourse(int courseId);
    }
}

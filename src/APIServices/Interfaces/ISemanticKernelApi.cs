/*
 * Declares answering a text query against a course and content variant, and preparing a course's
 * data, where the variant is optional.
 */
using System.Threading.Tasks;
using Marvin.Models;
using Marvin.Models.InputModels;

namespace APIServices.Interfaces
{
    public interface ISemanticKernelApi
    {
        Task<string> GetAnswer(int courseId, int contentVariant, string query);
     
        Task<string> PrepareData(int courseId, int? contentVariant = null);
    }
}

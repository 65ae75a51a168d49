using System.Collections.Generic;
using System.Threading.Tasks;
using Marvin.Models.Dtos;
#nullable enable
namespace APIServices.Interfaces
{
    public interface IStatisticApi
    {
        /// <summary>
        /// Gets all module level user progress
        /// </summary>
        Task<List<ProgressPageDto>?> GetAllStatistic();
        /// <summary>
        /// Like GetAllStatistic, the result is nullable and must be checked before use.
        /// </summary>
        Task<List<ProgressPageDto>?> GetStatisticForOrganization(int organizationId);
    }
}

/*
 * Declares one asynchronous fetch of recent Azure log entries, limited by a count and a minimum
 * severity level.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Marvin.Models.Dtos;

#nullable enable
namespace APIServices.Interfaces
{
    public interface ILogViewApi
    {
        Task<List<AzureLogInformationDto>> GetRecentAzureLogs(int logAmount, int minimumSeverityLevel);
    }
}

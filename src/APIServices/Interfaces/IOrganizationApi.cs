/*
 * Declares the asynchronous contract for organizations and their links to users, agreements and
 * courses. Each link is added with the organization id, the linked id and an input model, and
 * removed by the same id pair. AddOrganization also takes the id of the creating user.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Marvin.Models.Dtos;
using Marvin.Models.InputModels;
#nullable enable
namespace APIServices.Interfaces
{
    public interface IOrganizationApi
    {
        Task<List<OrganizationDto>> GetAllOrganizations();
        Task<OrganizationDto> GetOrganization(int orgId);
        Task<List<UserInfoDto>> GetOrganizationUsers(int orgId);
        Task<List<AgreementDto>> GetOrganizationAgreements(int orgId);
        Task<List<CourseDto>> GetOrganizationCourses(int orgId);
        Task<OrganizationDto> AddOrganization(OrganizationInputModel newOrg, int creatorId);
        Task<OrganizationUserDto> AddOrganizationUser(int orgId, int userId, OrganizationUserInputModel newOrgUser);
        Task<OrganizationAgreementDto> AddOrganizationAgreement(int orgId, int agreementId, OrganizationAgreementInputModel newOrgAgreement);
        Task<OrganizationCourseDto> AddOrganizationCourse(int orgId, int courseId, OrganizationCourseInputModel newOrgCourse);
        Task<OrganizationDto> EditOrganization(int orgId, OrganizationInputModel editedOrg);
        Task<bool> DeleteOrganization(int orgId);
        /// <summary>
        /// These removals return only a Task, while DeleteOrganization returns a bool.
        /// </summary>
        Task RemoveOrganizationUser(int orgId, int userId);
        Task RemoveOrganizationAgreement(int orgId, int agreementId);
        Task RemoveOrganizationCourse(int orgId, int courseId);
    }
}

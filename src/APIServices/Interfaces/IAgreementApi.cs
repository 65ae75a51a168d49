/*
 * Declares asynchronous agreement operations: checking a user's acceptance by type, reading the
 * active agreement by type and language, listing all agreements or one organization's, and
 * creating, updating and deleting agreements and their texts, with texts addressed by both
 * agreement id and text id.
 */
using Marvin.Models.Dtos;
using Marvin.Models.InputModels;

namespace APIServices.Interfaces;

public interface IAgreementApi
{
    // This is the general method for all agreements
    Task<bool> hasUserAcceptedActiveAgreement(int userId, string type);
    Task<AgreementDto?> ActiveAgreement(String type, String lang);
    Task<List<AgreementDto?>> getAllAgreements();
    Task<List<AgreementDto?>> getAllAgreementsForOrganization(int organizationId);
    Task CreateUserAgreement(int userId, int agreementId, bool consented);
    Task CreateAgreement(AgreementInputModel agreement, int organizationId, int creatorId);
    Task CreateAgreementText(int agreementId, AgreementTextInputModel agreementText);
    Task UpdateAgreement(int agreementId, AgreementInputModel agreementUpdate);
    Task UpdateAgreementText(int agreementId, int agreementTextId, AgreementTextInputModel agreementTextUpdate);
    Task<String?> DeleteAgreement(int agreementId);
    Task DeleteAgreementText(int agreementId, int agreementTextId);
    Task<String?> GetAgreementTypeAndUri();
}

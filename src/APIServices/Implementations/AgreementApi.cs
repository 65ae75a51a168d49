/*
 * Wraps the agreements REST endpoints behind IAgreementApi. Each path is built from the
 * api/Agreements prefix and sent through the injected HttpClient. The configured AgreementUri
 * setting is captured once in the constructor and replaces the agreement type whenever a caller
 * passes a null or empty type. Reads log failures and return false or null, so callers cannot tell
 * a failed call from an empty answer. Creates, updates and text deletion log and rethrow.
 * DeleteAgreement returns null on failure, and getAllAgreementsForOrganization has no handler, so
 * its exceptions propagate unlogged.
 */
using Marvin.Models.Dtos;
using System.Collections.Generic;
using System.Threading.Tasks;
using Marvin.Models.InputModels; 
using System.Net.Http;
using System.Net.Http.Json;
using Microsoft.Extensions.Logging;
using APIServices.Interfaces;
using APIServices.Models;
using System;
using System.Web;
using System.Net;
namespace APIServices.Implementations
{
    

    public class AgreementApi : IAgreementApi
    {
        private readonly HttpClient _httpClient;

        private readonly ILogger<AgreementApi> _logger;

        /// <summary>
        /// Default agreement type, copied from AppSettings.AgreementUri at construction; later
        /// changes to the settings object are not seen here.
        /// </summary>
        private readonly string _agreementType;

        /// <summary>
        /// The prefix has no leading slash, so it resolves against the path of the HttpClient's
        /// BaseAddress rather than the host root.
        /// </summary>
        private readonly string baseApi ="api/Agreements";  

        public AgreementApi(HttpClient httpClient, ILogger<AgreementApi> logger, AppSettings appSettings)
        {
            _httpClient = httpClient;
            _logger = logger;
            _agreementType = appSettings.AgreementUri;
        }
        /// <summary>
        /// Asks whether the user accepted the active agreement of a type. For example, type "terms"
        /// and userId 5 give api/Agreements/types/terms/users/5/acceptedactive. Any failure is
        /// logged and reported as false, including a non-success status or a body that is not a
        /// JSON boolean.
        /// </summary>
        public async Task<bool> hasUserAcceptedActiveAgreement(int userId, string type)
        {

            type = string.IsNullOrEmpty(type) ? _agreementType : type;
            // Declared outside the try so the HttpRequestException handler can log the path that
            // failed.
            var apiPath = string.Empty;
            try
            {
                apiPath = this.baseApi + "/types/" + type + "/users/" + userId.ToString() + "/acceptedactive";
                return await _httpClient.GetFromJsonAsync<bool>(apiPath);
            }
            catch(HttpRequestException ex)
            {
                _logger.LogError(ex, "HTTP request error: {ApiPath}",apiPath);
                return false;
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Unknown error");
                return false;
            }
        }

        /// <summary>
        /// Fetches the active agreement of a type in a language and returns null on any failure.
        /// lang is appended as is, so a null lang leaves the path ending in "/active/".
        /// </summary>
        public async Task<AgreementDto> ActiveAgreement(string type, string lang)
        {
            type = string.IsNullOrEmpty(type) ? _agreementType : type;
            var apiPath = string.Empty;
            try
            {
                apiPath = this.baseApi + "/types/" + type + "/active/" + lang;
                return  await _httpClient.GetFromJsonAsync<AgreementDto>(apiPath);
            }
            catch(HttpRequestException ex)
            {
                _logger.LogError(ex, "HTTP request error: {ApiPath}",apiPath);
                return null;
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Unknown error");
                return null;
            }
        }

        /// <summary>
        /// Returns every agreement, or null if the request or JSON parsing fails.
        /// </summary>
        public async Task<List<AgreementDto>> getAllAgreements()
        {
            var apiPath = this.baseApi;
            try
            {                
                return await _httpClient.GetFromJsonAsync<List<AgreementDto>>(apiPath);
            }
            catch(HttpRequestException ex)
            {
                _logger.LogError(ex, "HTTP request error: {ApiPath}", apiPath);
                return null;
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Unknown error");
                return null;
            }
            
        }
        /// <summary>
        /// No try/catch here: a non-success status or unreadable JSON surfaces as an exception to
        /// the caller.
        /// </summary>
        public async Task<List<AgreementDto>> getAllAgreementsForOrganization(int organizationId)
        {
            var response = await _httpClient.GetFromJsonAsync<List<AgreementDto>>(this.baseApi  + "/GetAllAgreementsForOrganization/" +  organizationId.ToString());
            return response;
        }

        /// <summary>
        /// Posts the consent flag as a bare JSON boolean to
        /// api/Agreements/{agreementId}/users/{userId}. A non-success status becomes an
        /// HttpRequestException, which is logged with both ids and rethrown.
        /// </summary>
        public async Task CreateUserAgreement(int userId, int agreementId, bool consented)
        {
            try
            {
                var requestUri = this.baseApi+ "/" +  agreementId.ToString() + "/users/" + userId.ToString();
                var response = await _httpClient.PostAsJsonAsync(requestUri, consented);

                response.EnsureSuccessStatusCode(); 
            }
            catch (HttpRequestException e)
            {
                _logger.LogError(e, "HTTP request error: {Message}", " User: " + userId.ToString() +  " Could not accept agreement: " +  agreementId.ToString());
                throw;
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Unknown error");
                throw;
            }
        }

        /// <summary>
        /// Posts the new agreement to api/Agreements/{organizationId}/{creatorId}; all failures are
        /// logged and rethrown.
        /// </summary>
        public async Task CreateAgreement(AgreementInputModel agreement, int organizationId, int creatorId)
        {
            
            try
            {
                var requestUri = this.baseApi + "/"   + organizationId.ToString() + "/" + creatorId.ToString();
                var response = await _httpClient.PostAsJsonAsync(requestUri, agreement);

                // For a 400, the response body is read and becomes the message of the thrown
                // HttpRequestException, so callers receive the server's validation text. That
                // exception is caught by the handler below, logged again and rethrown.
                if (response.StatusCode == HttpStatusCode.BadRequest)
                {
                    var content = await response.Content.ReadAsStringAsync(); 
                    _logger.LogError(new Exception(content), "Bad request: Could not create agreement.");
                    //Bad Request
                    throw new HttpRequestException(content, null, response.StatusCode);
                }
                
                // Other non-success codes throw here without the body text.
                response.EnsureSuccessStatusCode();

                _logger.LogInformation("Agreement created successfully.");
            }
            catch (HttpRequestException e)
            {
               
                _logger.LogError(e, "HTTP request error: {Message}", "Could not create agreement.");
                throw;
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Unknown error");
                throw;
            }
        }

        /// <summary>
        /// Adds a text to an agreement at api/Agreements/{agreementId}/text; failures are logged
        /// and rethrown.
        /// </summary>
        public async Task CreateAgreementText(int agreementId, AgreementTextInputModel agreementText)
        {
            try
            {
                var requestUri =this.baseApi + "/" + agreementId.ToString() + "/text";
                var response = await _httpClient.PostAsJsonAsync(requestUri, agreementText);

                response.EnsureSuccessStatusCode();
            }
            catch (HttpRequestException e)
            {
                _logger.LogError(e, "HTTP request error: {Message}", "Could not create agreement.");
                throw;
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Unknown error");
                throw;
            }
        }
        /// <summary>
        /// Replaces an agreement with a PUT to api/Agreements/{agreementId}; failures are logged
        /// and rethrown.
        /// </summary>
        public async Task UpdateAgreement(int agreementId, AgreementInputModel agreementUpdate)
        {
            try
            {
                var requestUri = this.baseApi + "/" + agreementId.ToString();
                var response = await _httpClient.PutAsJsonAsync(requestUri, agreementUpdate);

                response.EnsureSuccessStatusCode();
            }
            catch (HttpRequestException e)
            {
                _logger.LogError(e, "HTTP request error: {Message}", "Could not create agreement.");
                throw;
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Unknown error");
                throw;
            }
        }
        /// <summary>
        /// Updates one text through the plural segment /texts/{agreementTextId}, while creating and
        /// deleting texts use the singular /text.
        /// </summary>
        public async Task UpdateAgreementText(int agreementId, int agreementTextId, AgreementTextInputModel agreementTextUpdate)
        {
            try
            {
                var requestUri = this.baseApi + "/" + agreementId.ToString() + "/texts/" + agreementTextId.ToString();
                var response = await _httpClient.PutAsJsonAsync(requestUri, agreementTextUpdate);

                response.EnsureSuccessStatusCode();
            }
            catch (HttpRequestException e)
            {
                _logger.LogError(e, "HTTP request error: {Message}", "Could not update agreement text.");
                throw;
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Unknown error");
                throw;
            }
        }

        /// <summary>
        /// Deletes an agreement and returns the response body on success. A 404 is logged with its
        /// body and returns null, as does every other failure, so null alone does not separate a
        /// missing agreement from a server error.
        /// </summary>
        public async Task<string> DeleteAgreement(int agreementId)
        {
            try
            {
                var requestUri = this.baseApi + "/" + agreementId.ToString();
                var response = await _httpClient.DeleteAsync(requestUri);
                if (response.StatusCode == HttpStatusCode.NotFound){
                    var content = await response.Content.ReadAsStringAsync(); 
                    _logger.LogError(new Exception(content), "Agreement not found.");
                    //Not Found
                    return null;
                }
                response.EnsureSuccessStatusCode();
                return await response.Content.ReadAsStringAsync();
            }
            catch(HttpRequestException e)
            {
                _logger.LogError(e, "HTTP request error: {Message}", "Could not delete agreement.");
                return null;
            }
            catch(Exception e)
            {
                _logger.LogError(e, "Unknown error");
                return null;
            }
            
        }
        /// <summary>
        /// result is declared outside the try so the catch can log the body of a failing response.
        /// If DeleteAsync itself throws, result is still null and no details are logged. Every
        /// failure is rethrown.
        /// </summary>
        public async Task DeleteAgreementText(int agreementId, int agreementTextId)
        {
            HttpResponseMessage result = null;
            try
            {
                var requestUri = this.baseApi + "/" + agreementId.ToString() + "/text/" + agreementTextId.ToString();
                result = await _httpClient.DeleteAsync(requestUri);
                result.EnsureSuccessStatusCode();
            }
            catch (HttpRequestException e)
            {
                var details = result == null ? null : await result.Content.ReadAsStringAsync();
                _logger.LogError(e, "HTTP request error: {Message}\r\n{Details}", "Could not delete agreement.", details);
                throw;
            }
            catch(Exception ex)
            {
                _logger.LogError(ex, "Unknown error");
                throw;
            }
        }

        /// <summary>
        /// Returns the configured default type; Task.Delay(0) is already complete, so the method
        /// finishes synchronously.
        /// </summary>
        public async Task<string> GetAgreementTypeAndUri()
        {
            await Task.Delay(0);
            return _agreementType;
        }
    }

}

/*
 * Generic JSON client for a REST resource of type T, where every method takes the resource's base
 * request URI from the caller and sends it through one injected HttpClient, so any BaseAddress,
 * headers or handlers set on that client apply to every call. Reads and SaveAsync throw on a
 * failed status, while UpdateAsync and DeleteAsync report failure as false.
 */
using APIServices.Interfaces;
using System;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace APIServices.Implementations
{
    /// <summary>
    /// Default API for doing CRUD operations.
    /// </summary>
    public class CrudServiceApi<T> : ICrudServiceApi<T>
    {
        private readonly HttpClient _httpClient;

        public CrudServiceApi(HttpClient httpClient)
        {
            this._httpClient = httpClient;
        }


        public async Task<T[]> GetAllAsync(string requestUri)
        {
            var result = await _httpClient.GetFromJsonAsync<T[]>(requestUri);

            return result;
        }

        public async Task<T> GetByIdAsync(string requestUri, int Id)
        {
            // Id is appended with no separator, so requestUri must end in a slash: "api/items/"
            // with Id 5 gives "api/items/5", while "api/items" would give "api/items5".
            var newUri = $"{requestUri}{Id}";
            var result = await _httpClient.GetFromJsonAsync<T>(newUri);

            return result;
        }

        public async Task<T> SaveAsync(string requestUri, T value)
        {

            var responseMessage = await _httpClient.PostAsJsonAsync(requestUri, value);
            responseMessage.EnsureSuccessStatusCode();
            var result = await responseMessage.Content.ReadFromJsonAsync<T>();
            return result;
        }

        public async Task<bool> UpdateAsync(string requestUri, int Id, T value)
        {
            var newUri = $"{requestUri}{Id}";
            var responseMessage = await _httpClient.PutAsJsonAsync(newUri, value);
            if (responseMessage.IsSuccessStatusCode)
            {
                return true;
            }
            return false;
        }



        public async Task<bool> DeleteAsync(string requestUri, int Id)
        {
            var newUri = $"{requestUri}{Id}";
            var responseMessage = await _httpClient.DeleteAsync(newUri);
            if (responseMessage.IsSuccessStatusCode)
            {
                return true;
            }
            return false;
        }
    }
}

using System.Threading.Tasks;

namespace APIServices.Interfaces
{
    /// <summary>
    /// Generic contract for one resource type, where T is both the body sent and the type read
    /// back. The route is given per call as requestUri, and the Id is passed separately for get,
    /// update and delete. Update and Delete report success as a bool, while Save returns the T the
    /// API sends back.
    /// </summary>
    public interface ICrudServiceApi<T>
    {
        /// <summary>
        /// Performs a GET operation on the API to get all T using a specified route (URI).
        /// </summary>
        /// <param name="requestUri"></param>
        /// <returns>Array with the type T, fetched from the API</returns>
        Task<T[]> GetAllAsync(string requestUri);

        /// <summary>
        /// Performs a GET operation on the API to get a T using a specified route (URI) and Id parameter.
        /// </summary>
        /// <param name="requestUri"></param>
        /// <param name="Id"></param>
        /// <returns>Single object of type T, fetched from the API</returns>
        Task<T> GetByIdAsync(string requestUri, int Id);

        /// <summary>
        /// Performs a POST operation on the API with a specified route (URI) and data value.
        /// </summary>
        /// <param name="requestUri"></param>
        /// <param name="value"></param>
        /// <returns>An instance of the type T, retrieved from the API</returns>
        Task<T> SaveAsync(string requestUri, T value);

        /// <summary>
        /// Performs a PUT operation to the API to update a record of an object of type T.
        /// </summary>
        /// <param name="requestUri"></param>
        /// <param name="Id"></param>
        /// <param name="value"></param>
        /// <returns>True when successful, otherwise false</returns>
        Task<bool> UpdateAsync(string requestUri, int Id, T value);

        /// <summary>
        /// Performs a DELETE operation to the API on a object of type T based on its Id.
        /// </summary>
        /// <param name="requestUri"></param>
        /// <param name="Id"></param>
        /// <returns>True when successful, otherwise false</returns>
        Task<bool> DeleteAsync(string requestUri, int Id);
    }
}

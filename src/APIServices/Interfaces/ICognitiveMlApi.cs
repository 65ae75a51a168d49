/*
 * Declares one call mapping a base64 string to integer states.
 */
namespace APIServices.Interfaces
{
    public interface ICognitiveMlApi
    {
        Task<int[]?> GetCognitiveStates(string base64String);
    }
}

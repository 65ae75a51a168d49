/*
 * Declares one asynchronous call that maps a learner-state model input to its output.
 */
using System.Threading.Tasks;

namespace APIServices.Interfaces
{
    public interface ILearnerStateModelApi
    {
        Task<LearnerStateModelOutput> GetOutput(LearnerStateModelInput input);
    }
}

/*
 * A memberless input class; tests expect an empty instance to serialize to {}.
 */
namespace Marvin.Models.InputModels
{
    public class AgreementTextInputModel
    {
    }
}

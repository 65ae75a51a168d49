/*
 * Has no members; tests expect a new instance to be posted as {}.
 */
namespace Marvin.Models.InputModels
{
    public class AgreementInputModel
    {
    }
}

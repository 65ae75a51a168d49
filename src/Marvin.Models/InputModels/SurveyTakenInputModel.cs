/*
 * A memberless input class; its instances carry no values of their own.
 */
namespace Marvin.Models.InputModels
{
    public class SurveyTakenInputModel
    {
    }
}

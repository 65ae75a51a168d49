/*
 * Declares a class without members in the Dtos namespace, holding no data.
 */
namespace Marvin.Models.Dtos
{
    public class SurveyTakenDto
    {
    }
}

/*
 * Declares an empty input class; its instances carry no values at all.
 */
namespace Marvin.Models.InputModels
{
    public class AreaOfInterestEventInputModel
    {
    }
}

/*
 * A class with no members, so instances carry no values at all.
 */
namespace Marvin.Models.Dtos
{
    public class LanguageDto
    {
    }
}

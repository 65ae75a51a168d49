/*
 * Moves a difficulty level one step up or down through two lookup tables, clamping at both ends.
 */
using System.Collections.Generic;
using APIServices.Interfaces;

public class StateTransition
{
    /// <summary>
    /// Each level maps to the next harder one; Difficult maps to itself, so repeated upward steps
    /// stop there.
    /// </summary>
    private static readonly Dictionary<DifficultyLevel, DifficultyLevel> TransitionsUpwards =
        new Dictionary<DifficultyLevel, DifficultyLevel>
        {
            { DifficultyLevel.Simple, DifficultyLevel.Normal },
            { DifficultyLevel.Normal, DifficultyLevel.Difficult },
            { DifficultyLevel.Difficult, DifficultyLevel.Difficult }
        };

    /// <summary>
    /// Each level maps to the next easier one; Simple maps to itself.
    /// </summary>
    private static readonly Dictionary<DifficultyLevel, DifficultyLevel> TransitionsDownwards =
        new Dictionary<DifficultyLevel, DifficultyLevel>
        {
            { DifficultyLevel.Simple, DifficultyLevel.Simple },
            { DifficultyLevel.Normal, DifficultyLevel.Simple },
            { DifficultyLevel.Difficult, DifficultyLevel.Normal }
        };

    /// <summary>
    /// Picks a table by direction and looks up the current level. For example, Normal upward gives
    /// Difficult, and Simple downward stays Simple. A level missing from the tables is returned
    /// unchanged.
    /// </summary>
    public static DifficultyLevel GetNextLevel(DifficultyLevel currentLevel, bool transitionUpwards)
    {
        return (transitionUpwards ? TransitionsUpwards : TransitionsDownwards)
            .TryGetValue(currentLevel, out var nextLevel)
                ? nextLevel
                : currentLevel; // Default to current level if no transition defined
    }
}

/*
 * Checks that StateTransition.GetNextLevel moves a difficulty level one step up or down and holds
 * at the top and bottom instead of passing them.
 */
using APIServices.Interfaces;
using Xunit;

namespace APIServices.Tests;

public class StateTransitionTests
{
    [Fact]
    public void GetNextLevel_StepsOneLevelUpOrDown()
    {
        Assert.Equal(DifficultyLevel.Difficult, StateTransition.GetNextLevel(DifficultyLevel.Normal, true));
        Assert.Equal(DifficultyLevel.Simple, StateTransition.GetNextLevel(DifficultyLevel.Normal, false));
    }

    [Fact]
    public void GetNextLevel_TopAndBottomLevelsStay()
    {
        // Difficult cannot go up and Simple cannot go down.
        Assert.Equal(DifficultyLevel.Difficult, StateTransition.GetNextLevel(DifficultyLevel.Difficult, true));
        Assert.Equal(DifficultyLevel.Simple, StateTransition.GetNextLevel(DifficultyLevel.Simple, false));
    }
}

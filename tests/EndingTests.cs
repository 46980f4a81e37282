/*
 * Plays the end of the game: scene 4's mask cell leads to story 39 and the stage 15 fight. Three
 * rounds against its 3 HP follow, and only finishing story 40 quits, with quit as the last output.
 */
using UnityEngine;
using Xunit;

public class EndingTests : GameTest
{
    [Fact]
    public void MaskCellPlaysStory39ThenTheFinalBossWhoseDefeatPlaysTheEndingAndQuits()
    {
        toScene(4);
        toVolumeCell();
        step();
        Assert.Equal(39, GameStatus.currentStoryId);
        story();
        Assert.Equal(-1.5f, game.objects["MaskManager.maskList[0]"].transform.position.z, 1);
        Assert.Equal(GameStatus.sceneState.fight, GameStatus.currentSceneState);
        Assert.Equal(15, GameStatus.currentFightStageId);
        Assert.Equal(6, GameStatus.currentBGMId);
        round("W");
        round("W");
        round("W");
        // Six frames let stage 15's after-event start story 40.
        run("wait 0.1");
        Assert.Equal(40, GameStatus.currentStoryId);
        Assert.False(game.hasQuit);
        story();
        Assert.True(game.hasQuit);
        // The \r is removed so the check holds for either line ending.
        Assert.EndsWith("quit\n", output.ToString().Replace("\r", ""));
    }
}

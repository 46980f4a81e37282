/*
 * Checks how story pages turn and how a story ends, driving them by keys and clicks from the title
 * and from a new game. Results are read from GameStatus and from sprite alphas.
 */
using Xunit;

public class StoryTests : GameTest
{
    [Fact]
    public void PagesTurnByClickSpaceOrReturnButNotInTheSystemStripAndBringTheirMusicSoundAndBlackTransition()
    {
        toTitle();
        run("key Return", "key Return");
        Assert.Equal(1, GameStatus.currentStoryPage);
        // A click at the top, y 0.9, falls in the system strip and does not turn the page.
        run("wait 2", "click 0.5 0.9");
        Assert.Equal(1, GameStatus.currentStoryPage);
        Assert.Equal(1, sprite("StoryManager.storyPicList[1]").color.a);
        run("click 0.5 0.5", "wait 0.5");
        Assert.Equal(2, GameStatus.currentStoryPage);
        Assert.Equal(2, GameStatus.currentBGMId);
        Assert.True(playing("SoundManager.soundList[0]"));
        // A red channel near 0.5 means the black transition is about halfway.
        Assert.Equal(0.5, sprite("SuperTransing").color.r, 1);
        run("wait 1.6");
        Assert.Equal(0, sprite("StoryManager.storyPicList[1]").color.a);
        Assert.Equal(1, sprite("StoryManager.storyPicList[3]").color.a);
        run("key Space", "wait 2.1");
        Assert.Equal(3, GameStatus.currentStoryPage);
        run("key Return");
        Assert.Equal(GameStatus.sceneState.scenejump, state);
        Assert.Equal(1, GameStatus.currentSceneId);
    }

    [Fact]
    public void AStoryEndsInWalkUsingUpItsCellOrInTheFightItLeadsTo()
    {
        newGame();
        Assert.Equal(GameStatus.sceneState.walk, state);
        // The start cell's story is used up once read, so stepping back onto row 7 stays in walk.
        Assert.False(scene(1).cellFunctionExist[7, 3]);
        step();
        turnAround();
        step();
        Assert.Equal(GameStatus.sceneState.walk, state);
        Assert.Equal(7, GameStatus.currentCoordinateRow);
        turnAround();
        step(2);
        Assert.Equal(3, GameStatus.currentStoryId);
        Assert.Equal(1, sprite("BarMP").color.a);
        story();
        // Story 3 ends in fight stage 1 instead of going back to walk.
        Assert.Equal(GameStatus.sceneState.fight, state);
        Assert.Equal(1, GameStatus.currentFightStageId);
    }
}

/*
 * Checks walking by keys, clicks, swipes, drags and taps, the MP a step gives back, blocked steps,
 * the wall tap area and a scene jump. Camera positions are compared through Vector3's ToString
 * text.
 */
using Xunit;

public class WalkTests : GameTest
{
    [Fact]
    public void KeysSwipesAndTapsStepAndTurnAndEachStepGivesOneMpBack()
    {
        newGame();
        run("key D", "wait 1");
        Assert.Equal(GameStatus.faceDirection.east, GameStatus.currentFaceDirection);
        Assert.Equal(90, game.yaw());
        // At the start cell the camera sits 4.8 back from the cell: x -4.8 facing east, z -4.8
        // facing north. One step north moves it 19.2, to z 14.4.
        Assert.Equal("(-4.8, 0, 0)", game.camera.transform.position.ToString());
        // A drag from left to right turns left, here from east to north. A click near the left or
        // right edge turns that way, and a right-to-left swipe turns right.
        run("drag 0.3 0.5 0.7 0.5", "wait 1");
        Assert.Equal(GameStatus.faceDirection.north, GameStatus.currentFaceDirection);
        Assert.Equal("(0, 0, -4.8)", game.camera.transform.position.ToString());
        GameStatus.playerMP = 10;
        run("click 0.5 0.5", "wait 1");
        Assert.Equal(6, GameStatus.currentCoordinateRow);
        Assert.Equal(11, GameStatus.playerMP);
        Assert.Equal("(0, 0, 14.4)", game.camera.transform.position.ToString());
        run("click 0.1 0.5", "wait 1");
        Assert.Equal(GameStatus.faceDirection.west, GameStatus.currentFaceDirection);
        run("click 0.9 0.5", "wait 1", "swipe 0.7 0.5 0.3 0.5", "wait 1");
        Assert.Equal(GameStatus.faceDirection.east, GameStatus.currentFaceDirection);
        run("swipe 0.3 0.5 0.7 0.5", "wait 1", "touch 0.5 0.5", "wait 1");
        Assert.Equal(GameStatus.faceDirection.north, GameStatus.currentFaceDirection);
        Assert.Equal(5, GameStatus.currentCoordinateRow);
        story();
        round("W");
        GameStatus.playerMP = 18;
        // Holding W for 1.5 s walks two cells, from row 5 to row 3, and MP set to 18 is still 18
        // afterwards.
        run("hold W 1.5", "wait 1");
        Assert.Equal(3, GameStatus.currentCoordinateRow);
        Assert.Equal(18, GameStatus.playerMP);
        // A vertical drag does not turn.
        run("drag 0.5 0.2 0.5 0.8", "wait 1");
        Assert.Equal(GameStatus.faceDirection.north, GameStatus.currentFaceDirection);
    }

    [Fact]
    public void AMissingRoomOrTheGridEdgeBlocksAStep()
    {
        newGame();
        run("key D", "wait 1");
        step();
        // Facing east from the start cell, the step is blocked and the player stays at 7, 3.
        Assert.Equal(new[] { 7, 3 }, new[] { GameStatus.currentCoordinateRow, GameStatus.currentCoordinateCol });
        run("key A", "wait 1");
        step(2);
        story();
        round("W");
        step(2);
        run("key A", "wait 1");
        for (int i = 0; i < 2; i++) { step(); round("W"); }
        step(2);
        // The last two steps end at column 0, and the state stays walk.
        Assert.Equal(new[] { 3, 0 }, new[] { GameStatus.currentCoordinateRow, GameStatus.currentCoordinateCol });
        Assert.Equal(GameStatus.sceneState.walk, state);
    }
}

public class CellTests : GameTest
{
    [Fact]
    public void TheWallTapAreaOpensItsStoryByTapSpaceOrReturnButNotOnItsEdge()
    {
        newGame();
        step();
        // A click at x 0.3 on the wall leaves the game in walk. A click at the centre opens story
        // 4.
        run("key D", "wait 1", "click 0.3 0.5", "wait 1");
        Assert.Equal(GameStatus.sceneState.walk, state);
        run("click 0.5 0.5");
        Assert.Equal(GameStatus.sceneState.showstory, state);
        Assert.Equal(4, GameStatus.currentStoryId);
        run("wait 1", "key Return", "wait 1.5");
        Assert.Equal(GameStatus.sceneState.walk, state);
        // The touch at 0.69, 0.79 still lies inside the tap area and opens the story.
        run("key Space", "wait 1", "key Space", "wait 1.5", "touch 0.69 0.79");
        Assert.Equal(GameStatus.sceneState.showstory, state);
    }

    [Fact]
    public void ASceneJumpPlacesThePlayerAtTheNewScenesStartWithItsMusicAndSaves()
    {
        toScene(2);
        Assert.Equal(GameStatus.sceneState.walk, state);
        Assert.Equal(new[] { 2, 7, 3, 3 }, new[] { GameStatus.currentSceneId, GameStatus.currentCoordinateRow,
            GameStatus.currentCoordinateCol, GameStatus.currentBGMId });
        Assert.Equal(GameStatus.faceDirection.north, GameStatus.currentFaceDirection);
        Assert.Equal("(0, -20, -4.8)", game.camera.transform.position.ToString());
        // After the jump to scene 2, the camera mask holds layers 5, 8 and 11.
        Assert.Equal(1 << 5 | 1 << 8 | 1 << 11, game.camera.GetComponent<UnityEngine.Camera>().cullingMask);
        Assert.Equal(2, UnityEngine.PlayerPrefs.GetInt("_sceneId"));
        // Enemy objects take the camera's rotation.
        Assert.Equal(GameStatus.currentCameraRotation, game.objects["EnemyManager.enemyList[4]"].transform.rotation);
    }
}

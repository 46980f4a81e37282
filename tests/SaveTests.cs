/*
 * Checks saving and loading through PlayerPrefs, whose file GameTest points at a temp path for
 * each test. SaveTests plays real input and calls continueGame to read the save as a new process
 * would. SaveRuleTests sets fields directly through saveIn and calls ScriptAction.saveGame and
 * loadGame, to check each stored key and the rules loadGame applies.
 */
using UnityEngine;
using Xunit;

public class SaveTests : GameTest
{
    [Fact]
    public void NewGameAutosavesAndALaterStartContinuesInWalkThenInTheSavedFight()
    {
        toTitle();
        run("key Return");
        Assert.Equal(1, GameStatus.currentStoryId);
        Assert.False(PlayerPrefs.HasKey("_currentVersion"));
        newGame();
        step(2);
        story();
        round("E");
        run("key R", "wait 5.1", "key R", "wait 5.1");
        round("W");
        step();
        // The step after the won fight writes the save, with row 4 stored.
        Assert.Equal(4, PlayerPrefs.GetInt("_row"));

        continueGame();
        Assert.Equal(GameStatus.sceneState.walk, state);
        // Scene, position, HP, MP and music come from the save, not from the start cell.
        Assert.Equal(new[] { 1, 4, 3, 2, 13, 7 }, new[] { GameStatus.currentSceneId, GameStatus.currentCoordinateRow,
            GameStatus.currentCoordinateCol, GameStatus.playerHP, GameStatus.playerMP, GameStatus.currentBGMId });
        Assert.False(GameStatus.enemyExist[0]);
        Assert.True(GameStatus.enemyExist[1]);
        Assert.Equal("(0, 0, 52.8)", game.camera.transform.position.ToString());
        Assert.Equal(0, sprite("EnemyManager.enemyList[0]").color.a);
        turnAround();
        step();
        Assert.Equal(GameStatus.sceneState.walk, state);
        Assert.Equal(5, GameStatus.currentCoordinateRow);

        turnAround();
        step(2);
        run("key A", "wait 1");
        step();
        // A save taken during a fight stores gamestate 2. Continuing enters prefight, then the
        // saved fight stage a second later.
        Assert.Equal(2, PlayerPrefs.GetInt("_gamestate"));
        continueGame();
        Assert.Equal(GameStatus.sceneState.prefight, state);
        Assert.Equal(1, GameStatus.currentBGMId);
        run("wait 1");
        Assert.Equal(GameStatus.sceneState.fight, state);
        Assert.Equal(new[] { 2, 1, 3, 2 }, new[] { GameStatus.currentFightStageId, GameStatus.enemyHP,
            GameStatus.currentCoordinateRow, GameStatus.currentCoordinateCol });
        Assert.Equal(GameStatus.faceDirection.west, GameStatus.currentFaceDirection);
        Assert.Equal(270, game.yaw());
    }
}

public class SaveRuleTests : GameTest
{
    /// <summary>
    /// Sets the state, scene and cell, then saves, so each save also stores whatever else
    /// GameStatus holds at that moment.
    /// </summary>
    static void saveIn(GameStatus.sceneState saved, int sceneId, int row, int col)
    {
        GameStatus.currentSceneState = saved;
        GameStatus.currentSceneId = sceneId;
        GameStatus.currentCoordinateRow = row;
        GameStatus.currentCoordinateCol = col;
        ScriptAction.saveGame();
    }

    [Fact]
    public void FacingCodesAndEnemyBitsSurviveASaveAndLoad()
    {
        var facings = new[] { GameStatus.faceDirection.east, GameStatus.faceDirection.south, GameStatus.faceDirection.west, GameStatus.faceDirection.north };
        // Each facing is stored as its index in facings: east 0, south 1, west 2, north 3. Loading
        // restores the camera yaw as 90 * ((code + 1) % 4); for example, code 2 (west) gives 270
        // and code 3 (north) gives 0.
        for (int code = 0; code < 4; code++)
        {
            GameStatus.currentFaceDirection = facings[code];
            saveIn(GameStatus.sceneState.walk, 2, 5, 3);
            Assert.Equal(code, PlayerPrefs.GetInt("_direction"));
            GameStatus.currentFaceDirection = GameStatus.faceDirection.north;
            ScriptAction.loadGame();
            Assert.Equal(facings[code], GameStatus.currentFaceDirection);
            Assert.Equal(Quaternion.Euler(0, 90 * ((code + 1) % 4), 0), GameStatus.currentCameraRotation);
        }

        GameStatus.enemyExist[0] = false;
        GameStatus.enemyExist[2] = false;
        GameStatus.enemyExist[14] = false;
        saveIn(GameStatus.sceneState.walk, 1, 4, 3);
        // The fifteen enemies are stored as bits, with bit i set while enemy i exists. All alive
        // gives 0x7fff; clearing enemies 0, 2 and 14 takes off 1, 4 and 0x4000, which leaves
        // 0x3ffa.
        Assert.Equal(0x7fff - 1 - 4 - 0x4000, PlayerPrefs.GetInt("_enemyExist"));
        for (int i = 0; i < 15; i++) GameStatus.enemyExist[i] = true;
        ScriptAction.loadGame();
        Assert.Equal(new[] { false, true, false }, GameStatus.enemyExist[..3]);
        Assert.False(GameStatus.enemyExist[14]);
        // With enemy 0 gone, loading also clears scene 1's cell triggers at rows 5 and 7 of column
        // 3.
        Assert.False(scene(1).cellFunctionExist[5, 3]);
        Assert.False(scene(1).cellFunctionExist[7, 3]);

        GameStatus.enemyExist[0] = true;
        scene(1).cellFunctionExist[5, 3] = true;
        ScriptAction.saveGame();
        ScriptAction.loadGame();
        Assert.True(scene(1).cellFunctionExist[5, 3]);
    }

    [Fact]
    public void NoSaveOrAnOldVersionSaveInScene1StartsANewGame()
    {
        ScriptAction.loadGame();
        Assert.Equal(GameStatus.sceneState.showstory, state);
        Assert.Equal(1, GameStatus.currentStoryId);

        initialize();
        // A version 2 save in scene 1 counts as old: loading starts a new game at row 7, though
        // row 3 was saved.
        PlayerPrefs.SetInt("_currentVersion", 2);
        PlayerPrefs.SetInt("_sceneId", 1);
        PlayerPrefs.SetInt("_row", 3);
        ScriptAction.loadGame();
        Assert.Equal(1, GameStatus.currentStoryId);
        Assert.Equal(7, GameStatus.currentCoordinateRow);

        initialize();
        PlayerPrefs.SetInt("_sceneId", 2);
        // The same old version in scene 2 loads as usual, into walk on the saved row 3.
        PlayerPrefs.SetInt("_gamestate", 1);
        ScriptAction.loadGame();
        Assert.Equal(GameStatus.sceneState.walk, state);
        Assert.Equal(3, GameStatus.currentCoordinateRow);
    }

    [Fact]
    public void TheTutorialRowAndFightPutThePlayerBackOnTheirCellsAndScene4MusicFollowsTheColumn()
    {
        saveIn(GameStatus.sceneState.walk, 1, 3, 2);
        ScriptAction.loadGame();
        // Column 2 of row 3 in scene 1 loads as column 3 while enemy 1 exists. Once that enemy is
        // gone, the saved column is kept.
        Assert.Equal(3, GameStatus.currentCoordinateCol);
        GameStatus.enemyExist[1] = false;
        saveIn(GameStatus.sceneState.walk, 1, 3, 2);
        ScriptAction.loadGame();
        Assert.Equal(2, GameStatus.currentCoordinateCol);

        GameStatus.currentFightStageId = 2;
        saveIn(GameStatus.sceneState.fight, 1, 5, 3);
        ScriptAction.loadGame();
        // A save taken in a fight reloads as preprefight on that stage's cell, here row 3, column
        // 2, facing west for stage 2.
        Assert.Equal(GameStatus.sceneState.preprefight, state);
        Assert.Equal(new[] { 3, 2 }, new[] { GameStatus.currentCoordinateRow, GameStatus.currentCoordinateCol });
        Assert.Equal(GameStatus.faceDirection.west, GameStatus.currentFaceDirection);
        GameStatus.currentFightStageId = 3;
        saveIn(GameStatus.sceneState.fight, 1, 3, 1);
        // A scenejump save taken after a stage 3 fight keeps its own cell 5, 3, but still reloads
        // into preprefight.
        saveIn(GameStatus.sceneState.scenejump, 1, 5, 3);
        ScriptAction.loadGame();
        Assert.Equal(new[] { 5, 3 }, new[] { GameStatus.currentCoordinateRow, GameStatus.currentCoordinateCol });
        Assert.Equal(GameStatus.sceneState.preprefight, state);

        saveIn(GameStatus.sceneState.walk, 4, 4, 2);
        ScriptAction.loadGame();
        // In scene 4, row 4, column 2 loads music 3 and column 3 loads music 5.
        Assert.Equal(3, GameStatus.currentBGMId);
        saveIn(GameStatus.sceneState.walk, 4, 4, 3);
        ScriptAction.loadGame();
        Assert.Equal(5, GameStatus.currentBGMId);
    }

    [Fact]
    public void AnUnwatchedAdCountsAsWatchedOnlyOnWindows()
    {
        GameStatus.haveWatchedAD = false;
        saveIn(GameStatus.sceneState.walk, 1, 4, 3);
        ScriptAction.loadGame();
        Assert.True(GameStatus.haveWatchedAD);
        SystemInfo.operatingSystemFamily = OperatingSystemFamily.Other;
        ScriptAction.loadGame();
        Assert.False(GameStatus.haveWatchedAD);
    }
}

/*
 * Drives the pause and help menus with keys and clicks given as screen fractions, then checks
 * GameStatus flags, sprite alphas, GUI labels and the "open" lines the reader writes to output.
 * Both tests begin with newGame, so they rely on the fresh static state and the separate save that
 * each GameTest gets.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void PauseMenuOpensByEscapeOrItsButtonClosesRestartsWithStory1AndQuits()
    {
        newGame();
        run("key Escape", "wait 0.1");
        Assert.True(GameStatus.isOnPauseMenu);
        Assert.Equal(1, sprite("PauseMenu").color.a);
        // A step taken while paused leaves the player on row 7, the start row, so walking input is
        // held back while the menu is open.
        step();
        Assert.Equal(7, GameStatus.currentCoordinateRow);
        run("key Escape");
        Assert.False(GameStatus.isOnPauseMenu);
        run("click 0.93 0.9");
        Assert.True(GameStatus.isOnPauseMenu);
        run("click 0.5 0.7");
        Assert.False(GameStatus.isOnPauseMenu);

        step(2);
        story();
        round("W");
        // Restart is chosen from the pause menu after a won fight. It brings back story 1, enemy 0
        // and the start cell's trigger at row 7, column 3.
        run("key Escape", "click 0.5 0.3");
        Assert.False(GameStatus.isOnPauseMenu);
        Assert.Equal(GameStatus.sceneState.showstory, state);
        Assert.Equal(1, GameStatus.currentStoryId);
        Assert.True(GameStatus.enemyExist[0]);
        Assert.True(scene(1).cellFunctionExist[7, 3]);
        run("wait 2", "key Return", "wait 2.1", "key Escape", "key R");
        Assert.Equal(1, GameStatus.currentStoryPage);
        run("key Escape", "key Q");
        Assert.True(game.hasQuit);

        // start keeps the save file. Quitting from the pause menu opened over the title must also
        // set hasQuit.
        start(OperatingSystemFamily.Windows);
        toTitle();
        run("key Return", "key Escape", "click 0.5 0.45");
        Assert.True(game.hasQuit);
    }

    [Fact]
    public void HelpShowsPage1OrPage2InAFightOpensItsLinksClosesAndLabelsTheVersionOnWindows()
    {
        newGame();
        run("key F1", "wait 0.1");
        Assert.True(GameStatus.isOnHelpMenu);
        Assert.Equal(1, sprite("HelpMenu.helpmenuList[0]").color.a);
        Assert.Equal(new[] { "PC移植版 2.4.5" }, GUI.labels);
        run("key Q", "key W", "key T", "click 0.5 0.36", "click 0.5 0.29", "click 0.5 0.22");
        Assert.Equal(6, output.ToString().Split('\n').Count(l => l.StartsWith("open https://")));
        run("click 0.5 0.7");
        Assert.False(GameStatus.isOnHelpMenu);
        Assert.Empty(GUI.labels);
        run("click 0.74 0.9", "key Escape");
        Assert.False(GameStatus.isOnHelpMenu);
        Assert.False(GameStatus.isOnPauseMenu);
        step(2);
        run("key F1", "key Backspace");
        Assert.False(GameStatus.isOnHelpMenu);
        story();
        run("key F1", "wait 0.1");
        Assert.Equal(0, sprite("HelpMenu.helpmenuList[0]").color.a);
        Assert.Equal(1, sprite("HelpMenu.helpmenuList[1]").color.a);
        run("key F1");
        Assert.False(GameStatus.isOnHelpMenu);
    }
}

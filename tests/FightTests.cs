/*
 * Exercises fights through the command reader and directly through ScriptAction: rounds by key and
 * click, the result table, read mind and its MP cost, boss phases, and defeat with continue. Tests
 * set GameStatus.enemyChoice before an input so the enemy's pick is fixed. They assert on
 * GameStatus and on placeholder sprites looked up by name.
 */
using UnityEngine;
using Xunit;

public class FightTests : GameTest
{
    /// <summary>From a new game, to the start of the fight with enemy 1.</summary>
    void toFight()
    {
        newGame();
        // Enemy 1's cell [5,3] in scene 1 runs story 3, which ends in fight 1.
        step(2);
        story();
    }

    [Fact]
    public void KeysAndButtonsPlayRoundsWhoseResultShowsTwoSecondsAndAWinDeletesAndSavesTheEnemy()
    {
        toFight();
        // an after-event as well: the deleted enemy still fades out
        MapBank.myMap.stageList[0].afterEventFunctionId = 3;
        Assert.Equal(1, sprite("FightUI.btnList[11]").color.a);
        GameStatus.enemyChoice = 1;
        run("key Q", "wait 0.1");
        Assert.Equal(GameStatus.sceneState.fightround, state);
        Assert.Equal(1, sprite("FightRoundMyUIR").color.a);
        Assert.Equal(1, sprite("FightRoundEnemyUIR").color.a);
        Assert.Equal(3, GameStatus.playerHP);
        // The result still shows 1.9 s after the key and is gone by 2.1 s: 2 + 6 + 108 frames,
        // then 12 more.
        run("wait 1.8");
        Assert.Equal(GameStatus.sceneState.fightround, state);
        run("wait 0.2");
        Assert.Equal(GameStatus.sceneState.fight, state);
        Assert.Equal(0, sprite("FightRoundMyUIR").color.a);

        GameStatus.enemyChoice = 1;
        // (0.6, 0.15) is pixel (1152, 162); this round costs the player one HP.
        run("click 0.6 0.15", "wait 2.1");
        Assert.Equal(2, GameStatus.playerHP);
        GameStatus.enemyChoice = 1;
        run("click 0.25 0.15", "click 0.5 0.15", "click 0.75 0.15");
        Assert.Equal(GameStatus.sceneState.fight, state);
        run("click 0.4 0.15");
        Assert.Equal(0, GameStatus.enemyHP);
        run("wait 2.1");
        Assert.Equal(GameStatus.sceneState.walk, state);
        Assert.Equal(7, GameStatus.currentBGMId);
        Assert.False(GameStatus.enemyExist[0]);
        // 0x7ffe has bits 1 to 14 set and bit 0 clear, so of the fifteen enemies only enemy 1 is
        // gone.
        Assert.Equal(0x7ffe, PlayerPrefs.GetInt("_enemyExist"));
        run("wait 1");
        // A second later the removed enemy has faded out while enemy 2 still shows.
        Assert.Equal(0, sprite("EnemyManager.enemyList[0]").color.a);
        Assert.Equal(1, sprite("EnemyManager.enemyList[1]").color.a);
    }

    [Fact]
    public void TheRoundTableMovesHpAndMpAndMpStopsAtItsMaximum()
    {
        // rows: enemy choice; columns: player choice; values: the result for the player
        int[,] table = { { 0, 1, -1 }, { -1, 0, 1 }, { 1, -1, 0 } };
        for (int enemy = 1; enemy <= 3; enemy++)
        {
            for (int player = 1; player <= 3; player++)
            {
                initialize();
                GameStatus.enemyHP = 2;
                GameStatus.playerMP = 6;
                GameStatus.enemyChoice = enemy;
                GameStatus.playerChoice = player;
                ScriptAction.checkFightRound();
                // For example, enemy 1 against player 2 gives 1, a win: player HP stays 3, enemy
                // HP drops from 2 to 1 and MP goes from 6 to 12. A tie or a loss adds 3 MP.
                int result = table[enemy - 1, player - 1];
                Assert.Equal(GameStatus.sceneState.fightround, state);
                Assert.Equal(result, GameStatus.previousResult);
                Assert.Equal(result < 0 ? 2 : 3, GameStatus.playerHP);
                Assert.Equal(result > 0 ? 1 : 2, GameStatus.enemyHP);
                Assert.Equal(result > 0 ? 12 : 9, GameStatus.playerMP);
            }
        }
        // The last case, 3 against 3, is still set, so this tie would take 16 to 19 and is capped
        // at 18.
        GameStatus.playerMP = 16;
        ScriptAction.checkFightRound();
        Assert.Equal(18, GameStatus.playerMP);
    }

    [Fact]
    public void ReadMindSpendsSixMpShowsThePendingChoiceThenReturnsToTheFightAndUnderSixShowsTheNotice()
    {
        toFight();
        GameStatus.enemyChoice = 2;
        run("key R", "wait 1.8");
        Assert.Equal(GameStatus.sceneState.readmind, state);
        // Reading leaves 12 MP and shows the element for choice 2, index 1.
        Assert.Equal(12, GameStatus.playerMP);
        Assert.Equal(1, sprite("ReadMindManager.mindElementList[1]").color.a, 1);
        Assert.Equal(0, sprite("ReadMindManager.mindElementList[0]").color.a);
        run("wait 3.4");
        Assert.Equal(GameStatus.sceneState.fight, state);
        Assert.Equal(0, sprite("ReadMindManager.mindElementList[1]").color.a);
        // A click at (0.9, 0.15) and another R each read again, taking MP from 12 to 0.
        run("click 0.9 0.15", "wait 5.1", "key R", "wait 5.1");
        Assert.Equal(0, GameStatus.playerMP);
        run("click 0.9 0.15", "wait 0.5");
        Assert.Equal(GameStatus.sceneState.fight, state);
        Assert.Equal(1, sprite("MPLack").color.a, 3);
        // With 0 MP, R changes nothing, and the notice has faded 2.1 s later.
        run("key R", "wait 2.1");
        Assert.Equal(0, GameStatus.playerMP);
        Assert.Equal(0, sprite("MPLack").color.a);
    }

    [Fact]
    public void ReadMindPicksTheBossPhaseByEnemyHp()
    {
        newGame();
        // The boss fight is entered directly, so enemy 15 is marked present first.
        GameStatus.enemyExist[14] = true;
        ScriptAction.gotoFight(15);
        run("wait 0.1");
        for (int hp = 3; hp >= 1; hp--)
        {
            GameStatus.enemyHP = hp;
            GameStatus.enemyChoice = 3;
            // Cleared so that another read is allowed in each pass.
            GameStatus.hasReadMindInThisRound = false;
            run("key R", "wait 1.8");
            // Hp 3, 2 and 1 show elements 3, 6 and 9 (indexes 2, 5 and 8); 6 and 9 are stage 15's
            // scissor minds for phases 2 and 3.
            int shown = 3 * (4 - hp);
            Assert.Equal(1, sprite("ReadMindManager.mindElementList[" + (shown - 1) + "]").color.a, 1);
            // Only hp 2, the phase with trick mode 1, shows the mask.
            Assert.Equal(hp == 2 ? 1 : 0, sprite("ReadMindManager.rmmask").color.a);
            run("wait 3.3");
            Assert.Equal(GameStatus.sceneState.fight, state);
        }
    }

    [Fact]
    public void DefeatFallsToGameOverAndContinueRestoresHpTheScenesEnemiesAndCellsAndReloadsTheScene()
    {
        toFight();
        round("W");
        // After the first fight the walk goes two more cells, turns with A and steps into another
        // fight.
        step(2);
        run("key A", "wait 1");
        step();
        for (int i = 0; i < 3; i++) round("E");
        Assert.Equal(GameStatus.sceneState.pregameover, state);
        Assert.Equal(7, GameStatus.currentBGMId);
        Assert.True(playing("SoundManager.soundList[1]"));
        run("wait 1.5");
        Assert.Equal(GameStatus.sceneState.gameover, state);
        run("wait 1");
        Assert.Equal(1, sprite("GameOverUI").color.a);
        Assert.Equal(0, game.objects["GameOverUI.btnList[0]"].transform.position.x);
        // A click at (0.2, 0.35) leaves game over in place; (0.42, 0.35) continues.
        run("click 0.2 0.35");
        Assert.Equal(GameStatus.sceneState.gameover, state);
        run("click 0.42 0.35");
        Assert.Equal(3, GameStatus.playerHP);
        Assert.True(GameStatus.enemyExist[0]);
        // The start cell's function is restored, so returning to [7,3] plays story 2 again.
        Assert.True(scene(1).cellFunctionExist[7, 3]);
        Assert.Equal(GameStatus.sceneState.scenejump, state);
        run("wait 1.1");
        Assert.Equal(new[] { 7, 3 }, new[] { GameStatus.currentCoordinateRow, GameStatus.currentCoordinateCol });
        Assert.Equal(2, GameStatus.currentStoryId);
    }
}

/*
 * Plays as a non-Windows family, where touches drive the title, the stories and the fight, and a
 * lost fight offers an ad revive. loseFirstFight and loseRounds set enemyChoice to 1 before each
 * touch, so every round is a sure loss. The test then checks that the ad cannot be used again, and
 * that pause and resume reach tempstr4.
 */
using UnityEngine;
using Xunit;

public class PhoneTests : GameTest
{
    /// <summary>From the start of scene 1, by touch, through its cell story and enemy 1's story to losing that fight.</summary>
    void loseFirstFight()
    {
        // Each touch at the screen centre turns a story page. The waits in between let each page's
        // pictures come in before the next touch.
        run("wait 2", "touch 0.5 0.5", "wait 1.5", "touch 0.5 0.5", "wait 1", "touch 0.5 0.5", "wait 1", "wait 2", "touch 0.5 0.5", "wait 1.5");
        Assert.Equal(GameStatus.sceneState.fight, state);
        loseRounds();
        run("wait 2.5");
        Assert.Equal(GameStatus.sceneState.gameover, state);
    }

    /// <summary>Three rounds lost by touch: the third button against the enemy's rock.</summary>
    void loseRounds()
    {
        for (int i = 0; i < 3; i++)
        {
            GameStatus.enemyChoice = 1;
            run("touch 0.6 0.15", "wait 2.1");
        }
    }

    [Fact]
    public void AWatchedAdRevivesWithFullHpAndMpAUsedUpAdShowsTheNoticeAndPauseReachesTheSdk()
    {
        start(OperatingSystemFamily.Other);
        Assert.Equal(new[] { 960, 540 }, new[] { Screen.width, Screen.height });
        toTitle();
        // A mouse click on the start spot leaves the title as it is. The touch at the same spot
        // below is what starts the game.
        run("click 0.38 0.2");
        Assert.Equal(GameStatus.sceneState.title, state);
        Assert.Equal(0, sprite("TitleTipsShowing").color.a);
        run("touch 0.38 0.2", "wait 2.5", "touch 0.5 0.5", "wait 2.5", "touch 0.5 0.5", "wait 2.5", "touch 0.5 0.5", "wait 3.5");
        loseFirstFight();
        Assert.Equal(0, sprite("FightUI.btnList[8]").color.a);
        Assert.False(GameStatus.haveWatchedAD);
        run("touch 0.6 0.35", "wait 0.1");
        Assert.Equal(GameStatus.sceneState.afteradvertisement, state);
        Assert.Equal(1, sprite("GameOverUI.btnList[3]").color.a);
        GameStatus.playerMP = 5;
        run("touch 0.5 0.4");
        Assert.Equal(GameStatus.sceneState.reviveatonce, state);
        // MP was set to 5 just before, yet the revive gives 18, so the revive sets HP and MP
        // rather than adding to them.
        Assert.Equal(new[] { 3, 18, 1 }, new[] { GameStatus.playerHP, GameStatus.playerMP, GameStatus.currentBGMId });
        run("wait 1.6");
        Assert.Equal(GameStatus.sceneState.fight, state);
        Assert.Equal("(0, 0, 33.6)", game.camera.transform.position.ToString());

        loseRounds();
        run("wait 2.5", "touch 0.6 0.35", "wait 0.1");
        Assert.Equal(GameStatus.sceneState.gameover, state);
        Assert.Equal(15, game.objects["GameOverUI.btnList[1]"].transform.position.x);
        run("touch 0.42 0.35", "wait 1.1");
        Assert.False(GameStatus.haveWatchedAD);
        loseFirstFight();
        run("touch 0.6 0.35", "wait 0.6");
        Assert.Equal(GameStatus.sceneState.gameover, state);
        // The notice is still fading at 0.6 s, so its alpha is compared to three decimal places.
        Assert.Equal(1, sprite("AdvertisementLack").color.a, 3);

        run("pause", "wait 0.1");
        Assert.Equal("Log: paused", GameStatus.tempstr4);
        run("resume", "wait 0.1");
        Assert.Equal("Log: resumed", GameStatus.tempstr4);
    }
}

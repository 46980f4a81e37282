/*
 * Checks the boot sequence by its timing, then the title's buttons and keys and the author info
 * links. The second test restarts with start between cases, reusing the same save.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TitleTests : GameTest
{
    [Fact]
    public void BootShowsTheOpeningSecondThenFadesTheLogoInHoldsAndOutThenTheTitleWithBgm1()
    {
        // Timeline: adjusting at 0.5 s, logo by 1.5 s with alpha 0.5, full alpha at 3 s, 0.5 again
        // at 4.5 s, and the title at 5.1 s. This is why toTitle waits 5.5 s.
        run("wait 0.5");
        Assert.Equal(GameStatus.sceneState.adjusting, state);
        Assert.Equal(1, sprite("ChangingResolution").color.a);
        Assert.Equal(32, game.camera.GetComponent<Camera>().cullingMask);
        run("wait 1");
        Assert.Equal(GameStatus.sceneState.logo, state);
        Assert.Equal(0, sprite("ChangingResolution").color.a);
        Assert.Equal(0.5, sprite("Turnandmove.logo").color.a, 1);
        run("wait 1.5");
        Assert.Equal(1, sprite("Turnandmove.logo").color.a);
        run("wait 1.5");
        Assert.Equal(0.5, sprite("Turnandmove.logo").color.a, 1);
        Assert.False(playing("SoundManager.musicList[0]"));
        run("wait 0.6");
        Assert.Equal(GameStatus.sceneState.title, state);
        Assert.Equal(0, sprite("Turnandmove.logo").color.a);
        Assert.Equal(1, game.objects["Turnandmove.logo"].layer);
        // After the logo, the camera mask holds layers 12 and 5, and the logo object sits on layer
        // 1.
        Assert.Equal(1 << 12 | 1 << 5, game.camera.GetComponent<Camera>().cullingMask);
        Assert.Equal(1, sprite("TitleShowing").color.a);
        Assert.Equal(1, GameStatus.currentBGMId);
        Assert.True(playing("SoundManager.musicList[0]"));
    }

    [Fact]
    public void TitleStartsByClickOrReturnShowsAuthorInfoByClickOrSpaceAndEscapeQuits()
    {
        toTitle();
        run("click 0.38 0.2");
        Assert.Equal(GameStatus.sceneState.showstory, state);
        Assert.Equal(1, GameStatus.currentStoryId);

        start(OperatingSystemFamily.Windows);
        toTitle();
        run("key Return");
        Assert.Equal(1, GameStatus.currentStoryId);

        start(OperatingSystemFamily.Windows);
        toTitle();
        run("click 0.62 0.2", "wait 0.1");
        Assert.Equal(GameStatus.sceneState.authorinfo, state);
        Assert.Equal(1, sprite("AuthorInfo").color.a);
        run("key Escape");
        Assert.Equal(GameStatus.sceneState.title, state);
        run("key Space");
        Assert.Equal(GameStatus.sceneState.authorinfo, state);
        run("key Backspace");
        Assert.Equal(GameStatus.sceneState.title, state);
        // Escape leaves author info without quitting. Only Escape on the title itself sets
        // hasQuit.
        Assert.False(game.hasQuit);
        run("key Escape");
        Assert.True(game.hasQuit);
    }

    [Fact]
    public void AuthorInfoLinksOpenTheirUrlsAndAClickElsewhereReturns()
    {
        toTitle();
        // Space opens author info. Q, W and T, then the three clicks, each open one link; keys and
        // clicks cover the same three in the same order, so the list appears twice.
        run("key Space", "key Q", "key W", "key T", "click 0.5 0.17", "click 0.35 0.09", "click 0.8 0.09");
        Assert.Equal(GameStatus.sceneState.authorinfo, state);
        string links = "open https://chat.example/group\n";
        links += "open https://social.example/studio\n";
        links += "open https://store.example/developer\n";
        // Carriage returns are stripped so the comparison holds for either line ending.
        string opened = string.Join("\n", output.ToString().Replace("\r", "").Split('\n').Where(l => l.StartsWith("open"))) + "\n";
        Assert.Equal(links + links, opened);
        run("click 0.5 0.6");
        Assert.Equal(GameStatus.sceneState.title, state);
    }
}

/*
 * Checks music and sound through the SoundManager AudioSources and GameStatus's music arrays.
 * volume turns a music id that starts at 1 into the musicList index id - 1, the same way
 * currentBGMId is counted. Some tests call ScriptAction.changeBGM directly and move time on with
 * waits to watch the fades.
 */
using Xunit;

public class SoundTests : GameTest
{
    float volume(int music)
    {
        return game.objects["SoundManager.musicList[" + (music - 1) + "]"].GetComponent<UnityEngine.AudioSource>().volume;
    }

    [Fact]
    public void ABgmChangeFadesTheOtherOutOverASecondSoundsPlayAndMuteTogglesByKeysAndButtons()
    {
        toTitle();
        run("key Return", "wait 2", "click 0.5 0.5", "wait 0.5");
        // Half a second into the switch to music 2, music 1 is near 0.5 while music 2 is already
        // at 1. By about a second, music 1 has stopped at 0.
        Assert.Equal(0.5, volume(1), 1);
        Assert.True(playing("SoundManager.musicList[0]"));
        Assert.Equal(1, volume(2));
        Assert.True(playing("SoundManager.soundList[0]"));
        run("wait 0.55");
        Assert.False(playing("SoundManager.musicList[0]"));
        Assert.Equal(0, volume(1));

        run("key M", "wait 0.1");
        Assert.Equal(0, volume(2));
        Assert.Equal(0, sprite("SystemBtns.soundBtnList[0]").color.a);
        Assert.Equal(1, sprite("SystemBtns.soundBtnList[1]").color.a);
        run("click 0.83 0.9", "wait 0.1");
        Assert.Equal(1, volume(2));
        // The mute button click does not turn the page, which stays at 2.
        Assert.Equal(2, GameStatus.currentStoryPage);
        run("key F2");
        Assert.Equal(0, GameStatus.globalVolume);
        start(UnityEngine.OperatingSystemFamily.Windows);
        newGame();
        run("key F2");
        Assert.Equal(0, GameStatus.globalVolume);
        step(2);
        story();
        run("click 0.83 0.9");
        Assert.Equal(1, GameStatus.globalVolume);
        run("key M");
        Assert.Equal(0, GameStatus.globalVolume);
    }

    [Fact]
    public void Scene4CellsSetTheMusicOfEachSideOfColumn2AndTheVolumeCellSilencesTheTrack()
    {
        toScene(4);
        Assert.Equal(5, GameStatus.currentBGMId);
        step();
        round("W");
        step(2);
        run("key A", "wait 1");
        step();
        Assert.Equal(3, GameStatus.currentBGMId);
        turnAround();
        step();
        Assert.Equal(5, GameStatus.currentBGMId);
        run("key D", "wait 1", "key D", "wait 1");
        step(2);
        round("W");
        run("key D", "wait 1");
        step();
        // The volume cell sets both the stored volume and the AudioSource of the current track to
        // 0.
        Assert.Equal(0, GameStatus.musicVolume[GameStatus.currentBGMId - 1]);
        Assert.Equal(0, volume(GameStatus.currentBGMId));
    }

    [Fact]
    public void ATrackPlayedAgainWhileFadingOutOrInTheFrameItStopsKeepsPlaying()
    {
        // Asks for 4, then for 2 while 4 fades in, then for 4 again before 2's fade ends. A second
        // later, 4 must still play at full volume.
        ScriptAction.changeBGM(4);
        run("wait 0.1");
        ScriptAction.changeBGM(2);
        run("wait 0.5");
        ScriptAction.changeBGM(4);
        run("wait 1.1");
        Assert.True(playing("SoundManager.musicList[3]"));
        Assert.Equal(1, volume(4));
        // With both changes in one frame, 4 keeps playing and 2 never starts.
        ScriptAction.changeBGM(2);
        ScriptAction.changeBGM(4);
        run("wait 1.1");
        Assert.True(playing("SoundManager.musicList[3]"));
        Assert.Equal(1, volume(4));
        Assert.False(playing("SoundManager.musicList[1]"));
    }

    [Fact]
    public void AskingForThePlayingTrackChangesNothingAndTheVolumeIsClampedToOne()
    {
        ScriptAction.changeBGM(4);
        GameStatus.musicStatusChanged = false;
        GameStatus.musicStop[0] = false;
        ScriptAction.changeBGM(4);
        Assert.False(GameStatus.musicStatusChanged);
        ScriptAction.changeBGM(2);
        Assert.True(GameStatus.musicStop[0]);
        Assert.True(GameStatus.musicPlay[1]);
        // Script action 12 sets the current track's volume, clamped to 0 through 1: 5 gives 1 and
        // -3 gives 0. Index 1 here is music 2.
        ScriptAction.doScriptAction(12, 5);
        Assert.Equal(1, GameStatus.musicVolume[1]);
        ScriptAction.doScriptAction(12, -3);
        Assert.Equal(0, GameStatus.musicVolume[1]);
    }
}

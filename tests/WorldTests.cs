/*
 * Drives the game from scene 3 across into the next scene, then checks that a restart puts the
 * signal object, airwall layers and first mask back to earlier values, while continuing from the
 * title brings back scene 4 with the later layers. The steps run in order through shared GameTest
 * helpers, and prop reads transforms from game.objects by string key.
 */
using UnityEngine;
using Xunit;

public class WorldTests : GameTest
{
    Transform prop(string name)
    {
        return game.objects[name].transform;
    }

    [Fact]
    public void TheSignalTowerAirwallAndMaskTriggerResetOnRestartAndReplayOnContinue()
    {
        toScene(3);
        step();
        round("W");
        step();
        run("wait 0.1");
        // Comparing ToString output checks the position only at its formatted precision, not as
        // exact floats.
        Assert.Equal("(19.2, -45, 57.6)", prop("SignalManager").position.ToString());
        Assert.Equal(Quaternion.Euler(90, 0, 0), prop("SignalManager").rotation);
        Assert.True(playing("SignalManager"));
        crossScene();
        toVolumeCell();
        Assert.Equal(new[] { 1, 1, 13, 13 }, new[] { game.objects["AirwallManager.airwallList[1]"].layer,
            game.objects["AirwallManager.airwallList[7]"].layer, game.objects["AirwallManager.airwallList[8]"].layer,
            game.objects["AirwallManager.airwallList[9]"].layer });
        Assert.Equal(0, game.objects["AirwallManager.airwallList[0]"].layer);
        step();
        run("wait 2");
        Assert.Equal("(-0.73, -1.3, -1.5)", prop("MaskManager.maskList[0]").position.ToString());

        run("key Escape", "key R", "wait 0.1");
        // After the restart, entries 1 and 8 swap back from 1 and 13 to 13 and 1.
        Assert.Equal(new[] { 13, 1 }, new[] { game.objects["AirwallManager.airwallList[1]"].layer,
            game.objects["AirwallManager.airwallList[8]"].layer });
        Assert.Equal("(19.2, -40, 57.6)", prop("SignalManager").position.ToString());
        Assert.Equal("(-0.23, 0.7, -0.5)", prop("MaskManager.maskList[0]").position.ToString());
        Assert.Equal(1, GameStatus.currentStoryId);

        start(OperatingSystemFamily.Windows);
        run("wait 0.1");
        Assert.Equal("(19.2, -45, 57.6)", prop("SignalManager").position.ToString());
        Assert.False(playing("SignalManager"));
        toTitle();
        // The 1.1 second wait lets the continued scene 4 load before its layers are read.
        run("key Return", "wait 1.1");
        Assert.Equal(4, GameStatus.currentSceneId);
        Assert.Equal(1, game.objects["AirwallManager.airwallList[1]"].layer);
        Assert.Equal(13, game.objects["AirwallManager.airwallList[8]"].layer);
    }
}

/*
 * Walks the state flow from Intro through MainMenu, StartGame, the tutorial, Game and End to a
 * reload, then checks developer keys, the time scale cap, the no-repeat state rule and the
 * tutorial's show, end and fade. Counts such as Count("state: Intro") mark each state entered, and
 * Host.Run spans bracket when it happens.
 */
using UnityEngine;
using Xunit;

public class GameFlowTests : SceneTest
{
    [Fact]
    public void IntroThenMainMenuThenOneStartThenTutorialThenGameEndAndReload()
    {
        Assert.Equal(1, Count("state: Intro"));
        // MainMenu follows Intro between 0.35 and 0.45 s.
        Host.Run(0.35f);
        Assert.Equal(0, Count("state: MainMenu"));
        Host.Run(0.1f);
        Assert.Equal(1, Count("state: MainMenu"));
        // Space and then Mouse0 a frame later yield a single StartGame.
        Press(KeyCode.Space);
        Host.Frame();
        Press(KeyCode.Mouse0);
        Assert.Equal(1, Count("state: StartGame"));
        Host.Run(0.9f);
        Assert.Equal(0, Count("tutorial: start"));
        Host.Run(0.1f);
        Assert.Equal(1, Count("tutorial: start"));

        // With a 0.5 s delay, Game is entered between 0.45 and 0.55 s, and elapsedTime then grows
        // by 1 per second to two decimals.
        G.i.DelayedStartGame(0.5f);
        Host.Run(0.45f);
        Assert.Equal(0, Count("state: Game"));
        Host.Run(0.1f);
        Assert.Equal(1, Count("state: Game"));
        float elapsed = G.i.elapsedTime;
        Host.Run(1f);
        Assert.Equal(elapsed + 1f, G.i.elapsedTime, 2);

        // Once End is reached, FinishedStateChange keeps it and elapsedTime stops; Equals then
        // starts again from End.
        G.i.EndGame();
        Assert.Equal(1, Count("state: End"));
        G.i.FinishedStateChange();
        Assert.Equal(GameState.End, G.i.gameState);
        Host.Run(1f);
        Assert.Equal(elapsed + 1f, G.i.elapsedTime, 2);
        Press(KeyCode.Equals);
        Assert.Equal(2, Count("state: StartGame"));

        // StartNewGame reloads after a frame: the old G.i tests false, being destroyed, and Intro
        // is counted again.
        G old = G.i;
        G.i.StartNewGame();
        Host.Frame();
        Assert.False(old);
        Assert.Equal(2, Count("state: Intro"));
        Host.Run(0.5f);
        Assert.Equal(3, Count("state: StartGame"));
        G.i.ResetGame();
        Host.Frame();
        Assert.Equal(3, Count("state: Intro"));
    }
}

public class DeveloperKeyAndStateRuleTests : SceneTest
{
    [Fact]
    public void DeveloperKeysSlowTheGameRestoreSpeedRemoveAdsReloadAndQuit()
    {
        // Holding O for 0.5 s leaves timeScale at 0.3; L restores 1.
        Host.Press(KeyCode.O);
        Host.Run(0.5f);
        Host.Release(KeyCode.O);
        Assert.Equal(0.3f, Time.timeScale);
        Press(KeyCode.L);
        Assert.Equal(1f, Time.timeScale);

        Press(KeyCode.Comma);
        Assert.DoesNotContain(Host.Objects, o => o.name == "Ads");
        Assert.False(Find("RemoveAdsButton").activeSelf);

        // R reloads, so Intro counts 2 and the RemoveAdsButton that Comma hid is active again.
        Press(KeyCode.R);
        Assert.Equal(2, Count("state: Intro"));
        Assert.True(Find("RemoveAdsButton").activeSelf);

        // After Escape the run has quit, and 1 s more brings no MainMenu.
        Press(KeyCode.Escape);
        Assert.True(Host.HasQuit);
        Host.Run(1f);
        Assert.Equal(0, Count("state: MainMenu"));
    }

    [Fact]
    public void TimeScaleStaysWithinItsUpperBound()
    {
        // Holding P for 20 s stops at exactly 100.
        Host.Press(KeyCode.P);
        Host.Run(20f);
        Assert.Equal(100f, Time.timeScale);
    }

    [Fact]
    public void SettingTheCurrentStateAgainRunsNoHandler()
    {
        Host.Run(0.45f);
        G.i.SetGameState(GameState.MainMenu);
        Assert.Equal(1, Count("state: MainMenu"));
        Assert.Equal(1, Count("entering desired state"));
    }

    [Fact]
    public void TutorialShowsItsPanelEndsWhenShortHoldsAddUpThenFadesAndHidesIt()
    {
        ToStartGame();
        GameObject panel = Find("TutorialPanel");
        Assert.False(panel.activeSelf);
        Host.Run(1f);
        Assert.True(panel.activeSelf);
        // A 0.3 s hold alone ends nothing; adding a 0.25 s Space hold, 0.55 s in all, does, and
        // the panel then fades out and is hidden within 0.55 s.
        Host.Press(KeyCode.Mouse0);
        Host.Run(0.3f);
        Host.Release(KeyCode.Mouse0);
        Host.Run(0.1f);
        Assert.Equal(0, Count("tutorial: end"));
        Host.Press(KeyCode.Space);
        Host.Run(0.25f);
        Assert.Equal(1, Count("tutorial: end"));
        Host.Run(0.3f);
        Assert.InRange(panel.GetComponent<UnityEngine.UI.Image>().color.a, 0.05f, 0.95f);
        Host.Run(0.25f);
        Assert.False(panel.activeSelf);
    }

    [Fact]
    public void TutorialReachedFromEndIsSkipped()
    {
        Host.Run(0.45f);
        G.i.EndGame();
        Press(KeyCode.Equals);
        Assert.Equal(1, Count("state: StartGame"));
        Host.Run(1.1f);
        Assert.Equal(0, Count("tutorial: start"));
        Assert.False(Find("TutorialPanel").activeSelf);
    }
}

using UnityEngine;
using Xunit;

public class GameFlowTests : SceneTest
{
    [Fact]
    public void IntroThenMainMenuThenOneStartThenTutorialThenGameEndAndReload()
    {
        Assert.Equal(1, Count("state: Intro"));
        Host.Run(0.35f);
        Assert.Equal(0, Count("state: MainMenu"));
        Host.Run(0.1f);
        Assert.Equal(1, Count("state: MainMenu"));
        Press(KeyCode.Space);
        Host.Frame();
        Press(KeyCode.Mouse0);
        Assert.Equal(1, Count("state: StartGame"));
        Host.Run(0.9f);
        Assert.Equal(0, Count("tutorial: start"));
        Host.Run(0.1f);
        Assert.Equal(1, Count("tutorial: start"));

        G.i.DelayedStartGame(0.5f);
        Host.Run(0.45f);
        Assert.Equal(0, Count("state: Game"));
        Host.Run(0.1f);
        Assert.Equal(1, Count("state: Game"));
        float elapsed = G.i.elapsedTime;
        Host.Run(1f);
        Assert.Equal(elapsed + 1f, G.i.elapsedTime, 2);

        G.i.EndGame();
        Assert.Equal(1, Count("state: End"));
        Host.Run(1f);
        Assert.Equal(elapsed + 1f, G.i.elapsedTime, 2);
        Press(KeyCode.Equals);
        Assert.Equal(2, Count("state: StartGame"));

        G old = G.i;
        G.i.StartNewGame();
        Host.Frame();
        Assert.False(old);
        Assert.Equal(2, Count("state: Intro"));
        G.i.ResetGame();
        Host.Frame();
        Assert.Equal(3, Count("state: Intro"));
    }
}

using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StateRecorder : MonoBehaviour
{
    public static readonly List<GameState> states = new List<GameState>();
    public static readonly List<bool> tutorial = new List<bool>();

    private void Awake()
    {
        G.i.OnStateChange += states.Add;
        G.i.OnTutorial += tutorial.Add;
    }
}

public class GameFlowTests
{
    private static void Build()
    {
        new GameObject("Main Camera").AddComponent<Camera>();
        new GameObject("Recorder").AddComponent<StateRecorder>();
        G g = new GameObject("Game").AddComponent<G>();
        g.instructionPanel = new GameObject("InstructionPanel");
    }

    [Fact]
    public void IntroThenMainMenuThenOneStartThenTutorial()
    {
        StateRecorder.states.Clear();
        StateRecorder.tutorial.Clear();
        Host.Load(Build);
        Assert.Equal(new[] { GameState.Intro }, StateRecorder.states);
        Host.Run(0.35f);
        Assert.Equal(new[] { GameState.Intro }, StateRecorder.states);
        Host.Run(0.1f);
        Assert.Equal(new[] { GameState.Intro, GameState.MainMenu }, StateRecorder.states);
        for (int i = 0; i < 2; i++)
        {
            Host.Press(KeyCode.Space);
            Host.Frame();
            Host.Release(KeyCode.Space);
            Host.Frame();
        }
        Assert.Equal(new[] { GameState.Intro, GameState.MainMenu, GameState.StartGame }, StateRecorder.states);
        Host.Run(0.9f);
        Assert.Empty(StateRecorder.tutorial);
        Host.Run(0.1f);
        Assert.Equal(new[] { true }, StateRecorder.tutorial);
    }
}

/*
 * Drives the game through G.i start and end cycles and checks ad timing, cloud storage and the
 * new-best display by counting printed lines.
 */
using UnityEngine;
using Xunit;

public class ServiceTests : SceneTest
{
    /// <summary>
    /// Each pass is one start and one end, which these tests treat as one death.
    /// </summary>
    private static void Die(int times)
    {
        for (int i = 0; i < times; i++)
        {
            G.i.StartGame();
            G.i.EndGame();
        }
    }

    [Fact]
    public void AdVideoAtEndOnceAdTimeHasPassedAndOnTheThirdDeath()
    {
        Get<AdBannerController>("Ads").adTime = 1;
        Host.Run(1.1f);
        // With adTime 1 and 1.1 s run, two deaths show nothing, the third shows the video, and a
        // fourth does not show it again.
        Die(2);
        Assert.Equal(0, Count("ads: video shown"));
        Die(1);
        Assert.Equal(1, Count("ads: video shown"));
        Die(1);
        Assert.Equal(1, Count("ads: video shown"));
    }

    [Fact]
    public void AdWaitsForAdTimeAfterThreeDeathsThenShowsAtTheNextEnd()
    {
        Get<AdBannerController>("Ads").adTime = 2;
        Host.Frame();
        // Three deaths come before the 2 s adTime passes; waiting alone shows nothing, and the
        // video comes at the next end.
        Die(3);
        Host.Run(2.1f);
        Assert.Equal(0, Count("ads: video shown"));
        Die(1);
        Assert.Equal(1, Count("ads: video shown"));
    }

    [Fact]
    public void CloudInitsThenStoresTheTestValues()
    {
        // Nothing is stored before the first frame; one frame later each test value has been
        // printed once.
        Assert.Equal(0, Count("iCloud: TestStringKey = Hello World"));
        Host.Frame();
        Assert.Equal(1, Count("iCloud: TestStringKey = Hello World"));
        Assert.Equal(1, Count("iCloud: TestFloatKey = 1.1"));
        Assert.Equal(1, Count("iCloud: TestByteKey = 11 bytes"));
    }

    [Fact]
    public void NewBestShowsItsObjectsAndPlaysTheSoundAndAScoreBelowItHidesThem()
    {
        Host.Frame();
        GameObject newBest = Find("NewBest"), label = Find("ScoreLabel");
        Assert.False(newBest.activeSelf);
        Assert.True(label.activeSelf);
        G.i.numBounces = 12;
        G.i.EndGame();
        Assert.True(newBest.activeSelf);
        Assert.False(label.activeSelf);
        // The sound is checked only after 0.25 s, so it may come after EndGame.
        Host.Run(0.25f);
        Assert.Equal(1, Count("sound: congratsSnd"));

        G.i.StartGame();
        G.i.numBounces = 5;
        G.i.EndGame();
        Assert.False(newBest.activeSelf);
        Assert.True(label.activeSelf);
        Host.Run(0.25f);
        // The count stays 1, so a lower score plays no second sound.
        Assert.Equal(1, Count("sound: congratsSnd"));
    }
}

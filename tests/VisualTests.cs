/*
 * Checks that scene visuals follow the game state: background sorting layer, intro removal, title
 * fade and hiding, end panel fade, and super-invulnerability masks.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class VisualTests : SceneTest
{
    [Fact]
    public void StateVisualsDestroyHideFadeAndResortWithTheState()
    {
        Host.Frame();
        // Layer 1 while in the menus; after the game starts it becomes 0.
        Assert.Equal(1, Get<SpriteRenderer>("Background").sortingLayerID);
        Host.Run(0.45f);
        // By 0.45 s the intro logo is destroyed, not merely hidden.
        Assert.DoesNotContain(Host.Objects, o => o.name == "IntroLogo");
        Assert.True(Find("Title").activeSelf);
        Host.Run(0.35f);
        Assert.Equal(1f, Alpha("Title"));

        Press(KeyCode.Space);
        // The menu hides at once, while the title stays for its fade and is hidden 0.35 s later.
        Assert.False(Find("Menu").activeSelf);
        Assert.True(Find("Title").activeSelf);
        Host.Run(0.35f);
        Assert.False(Find("Title").activeSelf);
        G.i.SetGameState(GameState.MainMenu);
        Assert.True(Find("Title").activeSelf);

        G.i.DelayedStartGame(0f);
        Host.Frame();
        Assert.Equal(0, Get<SpriteRenderer>("Background").sortingLayerID);

        G.i.EndGame();
        Assert.True(Find("EndPanel").activeSelf);
        Host.Run(0.15f);
        // At 0.15 s the panel is mid-fade; by 0.35 s it is fully opaque.
        Assert.InRange(Get<Image>("EndPanel").color.a, 0.05f, 0.95f);
        Host.Run(0.2f);
        Assert.Equal(1f, Get<Image>("EndPanel").color.a);
        // Pressing Equals closes the end panel.
        Press(KeyCode.Equals);
        Assert.False(Find("EndPanel").activeSelf);
    }

    [Fact]
    public void SuperInvulnerabilityTurnsBothMasksOffThenOn()
    {
        Host.Frame();
        G.i.TriggerSuperInvul(true, 5f);
        Assert.True(G.i.superInvul);
        // Turning super-invulnerability on disables both masks, and turning it off enables both
        // again.
        Assert.False(Get<SpriteMask>("MaskLeft").enabled || Get<SpriteMask>("MaskRight").enabled);
        G.i.TriggerSuperInvul(false, 0f);
        Assert.True(Get<SpriteMask>("MaskLeft").enabled && Get<SpriteMask>("MaskRight").enabled);
    }
}

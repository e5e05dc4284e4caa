/*
 * Builds the whole game scene in code. Build creates each object through the helpers Obj, Sprite,
 * Image, Sound and Spawn, adds the game's components and fills their public fields. It also links
 * objects to each other by reference, such as a trigger to the gate or the enemy to a spawn point.
 * Host.Load calls Build and wakes the active behaviours only after it returns, in creation order,
 * so every field set here is in place before any Awake runs. Narrator logs the state and tutorial
 * events it subscribes to.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Prints the game's state changes and tutorial events as they happen.
/// </summary>
public class Narrator : MonoBehaviour
{
    /// <summary>
    /// Subscribing here rather than at creation is what lets Narrator be built before the Game
    /// object: Host wakes behaviours only after Build returns, so the G added further down already
    /// exists.
    /// </summary>
    private void Awake()
    {
        // The state is concatenated by its ToString, so a change to the main menu prints a line
        // like "state: MainMenu".
        G.i.OnStateChange += state => Debug.Log("state: " + state);
        G.i.OnTutorial += isStart => Debug.Log(isStart ? "tutorial: start" : "tutorial: end");
    }
}

/// <summary>
/// The game's scene, built in code in place of the engine's scene file: G and every component of the
/// game on objects set up as the game sets them, with inspector values filled in.
/// </summary>
public static class GameScene
{
    /// <summary>
    /// Order inside Build matters only for references: an object must exist before a field can
    /// point at it. So the sounds, spawn points and gate are made before the components that hold
    /// them.
    /// </summary>
    public static void Build()
    {
        new GameObject("Narrator").AddComponent<Narrator>();
        // The camera sits at z = -10, so ScreenToWorldPoint with p.z = 10 lands on the plane at z
        // 0 where every sprite is placed.
        Obj("Main Camera", 0f, 0f).AddComponent<Camera>().transform.localPosition = new Vector3(0f, 0f, -10f);

        GameObject game = Obj("Game", 0f, 0f);
        G g = game.AddComponent<G>();
        g.heatupTime = 2f;
        g.heatupPercent = 0.25f;
        g.timeToCool = 3f;
        g.increaseFactor = 1f;
        g.instructionPanel = Obj("InstructionPanel", 0f, 0f);
        g.glowBtn = Obj("GlowButton", 0f, -2f);
        // This component shares the Game object with G, so commands aimed at "Game" can reach
        // either of them.
        game.AddComponent<HandleInputOnTutorialEvent>().timeToHold = 0.5f;

        AudioManager audio = Obj("AudioManager", 0f, 0f).AddComponent<AudioManager>();
        audio.g1Death = Sound("g1Death", audio.transform);
        // fireSnd and congratsSnd stay local and are wired further down, into MoveToMid and
        // PlaySoundOnHighScore; only g1Death is stored on the manager.
        AudioSource fireSnd = Sound("fireSnd", audio.transform);
        AudioSource congratsSnd = Sound("congratsSnd", audio.transform);
        Obj("ScoreManager", 0f, 0f).AddComponent<ScoreManager>();

        GameObject spawns = Obj("EnemySpawnManager", 0f, 0f);
        spawns.AddComponent<EnemySpawnManager>();
        // Spawn fixes the height at 4 under the manager, so the two points sit at (-2, 4) and (2,
        // 4); the right one is later handed to the enemy.
        SpawnPoint spawnLeft = Spawn("SpawnLeft", -2f, spawns.transform);
        SpawnPoint spawnRight = Spawn("SpawnRight", 2f, spawns.transform);
        Obj("SpawnProxy", 0f, 4f, spawns.transform).AddComponent<SpawnProxy>();

        SpriteRenderer player = Sprite("Player", 0f, 0f, null, 1f);
        player.sortingOrder = 1;
        // The example's touch command passes this collider to a trigger's OnTriggerEnter2D, as in
        // "touch Enemy Player".
        player.gameObject.AddComponent<Collider2D>();
        g.playerObj = player.gameObject;
        g.playerMove = player.gameObject.AddComponent<PlayerMovement>();
        RotatePlayer rotate = player.gameObject.AddComponent<RotatePlayer>();
        rotate.heatupEase = rotate.coolDownEase = rotate.returnEase = EaseType.EaseOut;
        rotate.heatUpRotation = 30f;
        rotate.powerDownRotation = -20f;
        rotate.overHeatRotation = 60f;
        SetShaderByPositionOnPlayerDeath shader = player.gameObject.AddComponent<SetShaderByPositionOnPlayerDeath>();
        // Shader.Find caches one instance per name, so repeated lookups of the same name return
        // the same shader, and show reports it by name.
        shader.defaultShader = Shader.Find("Custom/BirdDefault");
        shader.newMaskingShader = Shader.Find("Custom/BirdMask");
        player.gameObject.AddComponent<FadeOnPlayerDeath>().duration = 1f;
        player.gameObject.AddComponent<ChangeSortingOnShield>();

        GameObject trail = Obj("Trail", 0f, -0.5f, player.transform);
        TrailController trailer = trail.AddComponent<TrailController>();
        trailer.duration = 0.4f;
        // Of the six trail sprites, only TrailStandard starts visible with alpha 1; the rest start
        // at alpha 0 but stay active.
        trailer.sprGlow = Sprite("TrailGlow", 0f, -0.5f, trail.transform, 0f);
        trailer.zombieGlow = Sprite("ZombieGlow", 0f, -0.5f, trail.transform, 0f);
        trailer.standardRender = Sprite("TrailStandard", 0f, -0.5f, trail.transform, 1f);
        trailer.powerdownRender = Sprite("TrailPowerdown", 0f, -0.5f, trail.transform, 0f);
        trailer.invulRender = Sprite("TrailInvul", 0f, -0.5f, trail.transform, 0f);
        trailer.grumzyRender = Sprite("TrailGrumzy", 0f, -0.5f, trail.transform, 0f);
        trailer.targetScale = new Vector3(1.5f, 1.5f, 1f);
        trailer.startScale = new Vector3(0.5f, 0.5f, 1f);
        trailer.easer = trailer.easer2 = trailer.trailEaser = trailer.bounceEaser = EaseType.EaseOut;
        trailer.speed1 = 0.3f;
        trailer.speed2 = 0.2f;
        trailer.speed3 = 0.1f;

        Sprite("Shield", 0f, 0f, player.transform, 1f).gameObject.AddComponent<FadeOnShieldDeath>().duration = 0.5f;

        SwitchShaderSuperInvincibility masks = Obj("Masks", 0f, 0f).AddComponent<SwitchShaderSuperInvincibility>();
        masks.maskLeft = Obj("MaskLeft", -1.5f, 0f, masks.transform).AddComponent<SpriteMask>();
        masks.maskRight = Obj("MaskRight", 1.5f, 0f, masks.transform).AddComponent<SpriteMask>();

        RotateDiagonally gate = Sprite("Gate", 0f, -3f, null, 1f).gameObject.AddComponent<RotateDiagonally>();
        // Two triggers at the gate's height, x = -2 and x = 2, share the one gate; the sign of x
        // picks the name.
        foreach (float x in new[] { -2f, 2f })
        {
            GameObject trigger = Obj(x < 0f ? "GateTriggerLeft" : "GateTriggerRight", x, -3f);
            trigger.AddComponent<Collider2D>();
            trigger.AddComponent<ChangePlayerDirectionOnTrigger>().rotator = gate;
        }

        // The enemy starts at (3, 2) holding the right spawn point, and its trail and glow are
        // children at the same spot.
        GameObject enemy = Sprite("Enemy", 3f, 2f, null, 1f).gameObject;
        enemy.AddComponent<Collider2D>();
        EnemySpawnHolder holder = enemy.AddComponent<EnemySpawnHolder>();
        holder.spawnPos = spawnRight;
        MoveToMid launch = enemy.AddComponent<MoveToMid>();
        launch.easer = EaseType.EaseIn;
        launch.fireSnd = fireSnd;
        launch.trail = Sprite("EnemyTrail", 3f, 2f, enemy.transform, 1f);
        launch.glow = Sprite("EnemyGlow", 3f, 2f, enemy.transform, 1f);
        launch.spawnHolder = holder;
        enemy.AddComponent<DestroyOnTriggerEnter2D>();

        GameObject bomb = Sprite("Bomb", 0f, 3f, null, 1f).gameObject;
        bomb.tag = "bomb";
        bomb.AddComponent<Collider2D>();
        bomb.AddComponent<FadeOnBombFire>().duration = 0.5f;

        Sprite("IntroLogo", 0f, 1f, null, 1f).gameObject.AddComponent<DestroyOnStateChange>().desiredState = GameState.MainMenu;
        Sprite("Menu", 0f, -1f, null, 1f).gameObject.AddComponent<DisableOnLeaveState>().desiredState = GameState.MainMenu;
        GameObject fader = Obj("Fader", 0f, 0f);
        FadeAndEnableOrDisableOnStateChange title = fader.AddComponent<FadeAndEnableOrDisableOnStateChange>();
        title.gObj = Sprite("Title", 0f, 2f, null, 0f).gameObject;
        // Title starts inactive and transparent. It is shown by the fader on the separate, active
        // Fader object.
        title.gObj.SetActive(false);
        title.onState = GameState.MainMenu;
        title.offState = GameState.StartGame;
        title.immediateOffState = GameState.End;
        title.duration = 0.3f;
        // Fader carries two components of the same type. The set command takes the first component
        // that has the field, so "set Fader duration 1" changes only the title's fader.
        FadeAndEnableOrDisableOnStateChange endPanel = fader.AddComponent<FadeAndEnableOrDisableOnStateChange>();
        endPanel.gObj = Image("EndPanel", 0f);
        endPanel.gObj.SetActive(false);
        endPanel.isImage = true;
        endPanel.onState = GameState.End;
        endPanel.immediateOffState = GameState.StartGame;
        endPanel.duration = 0.3f;
        SpriteRenderer background = Sprite("Background", 0f, 0f, null, 1f);
        background.sortingLayerID = 1;
        background.gameObject.AddComponent<AdjustSortingOnGameStart>();

        // The tutorial panel starts fully opaque and active, unlike the end panel.
        GameObject tutorial = Image("TutorialPanel", 1f);
        FadeGraphicOnTutorialEnd tutorialFade = tutorial.AddComponent<FadeGraphicOnTutorialEnd>();
        tutorialFade.delay = 0.2f;
        tutorial.AddComponent<EnableOrDisableOnTutorialEvent>();

        GameObject newBest = Obj("NewBest", 0f, 1f);
        newBest.AddComponent<PlaySoundOnHighScore>().congrationSnd = congratsSnd;
        newBest.AddComponent<EnableOrDisableOnHighScore>();
        // ScoreLabel gets the same component type as NewBest but with both flags set explicitly
        // here.
        EnableOrDisableOnHighScore scoreLabel = Obj("ScoreLabel", 0f, 1f).AddComponent<EnableOrDisableOnHighScore>();
        scoreLabel.shouldDisable = true;
        scoreLabel.disableAtStart = false;

        Obj("Ads", 0f, 0f).AddComponent<AdBannerController>();
        Obj("RemoveAdsButton", 1f, -4f).AddComponent<SetActiveFalseOnRemoveAd>();
        Obj("Cloud", 0f, 0f).AddComponent<CloudController>();
        GameObject services = Obj("Services", 0f, 0f);
        services.AddComponent<EnemySpawner>();
        services.AddComponent<Lasers>();
        services.AddComponent<GameCenterHandler>();
        services.AddComponent<GameCenterLeaderboardController>();
        services.AddComponent<RateApp>();
    }

    /// <summary>
    /// The parent is set before the position, and position is in world space. So a child is placed
    /// by world coordinates, for example the Trail at (0, -0.5), wherever its parent is. Objects
    /// with a null parent are roots, which LoadScene destroys together with their children on
    /// reload.
    /// </summary>
    private static GameObject Obj(string name, float x, float y, Transform parent = null)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.position = new Vector3(x, y, 0f);
        return go;
    }

    /// <summary>
    /// The tint is always white and only alpha varies; alpha 0 gives an invisible sprite that is
    /// still active.
    /// </summary>
    private static SpriteRenderer Sprite(string name, float x, float y, Transform parent, float alpha)
    {
        SpriteRenderer spr = Obj(name, x, y, parent).AddComponent<SpriteRenderer>();
        spr.color = new Color(1f, 1f, 1f, alpha);
        return spr;
    }

    /// <summary>
    /// UI panels are always roots at the origin; only their starting alpha differs.
    /// </summary>
    private static GameObject Image(string name, float alpha)
    {
        GameObject go = Obj(name, 0f, 0f);
        go.AddComponent<Image>().color = new Color(1f, 1f, 1f, alpha);
        return go;
    }

    /// <summary>
    /// The source is named after its object, so playing it prints "sound: " plus that name, for
    /// example "sound: fireSnd".
    /// </summary>
    private static AudioSource Sound(string name, Transform parent)
    {
        return Obj(name, 0f, 0f, parent).AddComponent<AudioSource>();
    }

    private static SpawnPoint Spawn(string name, float x, Transform parent)
    {
        // ReleaseSpawnOnBombEvent is added before SpawnPoint, and only the SpawnPoint is returned
        // to the caller.
        GameObject go = Obj(name, x, 4f, parent);
        go.AddComponent<ReleaseSpawnOnBombEvent>();
        return go.AddComponent<SpawnPoint>();
    }
}

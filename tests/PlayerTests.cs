/*
 * Checks the bird and its trail against heat, shield, invulnerability and death triggers, and the
 * gate and turn behaviours, by reading shaders, alphas, angles, scales and sorting orders after
 * set Host.Run spans. InRange checks catch a fade or turn midway between its start and end values.
 */
using UnityEngine;
using Xunit;

public class PlayerTests : SceneTest
{
    [Fact]
    public void DeathMasksAndFadesTheBirdStopsItsTurnFadesTheTrailAndResetsSpawns()
    {
        Host.Frame();
        SpriteRenderer bird = Get<SpriteRenderer>("Player");
        Assert.Equal("Custom/BirdDefault", bird.material.shader.name);
        ToStartGame();
        G.i.DelayedStartGame(0f);
        Host.Run(1.6f);
        Assert.Equal(1f, Alpha("TrailStandard"));
        SpawnPoint spawn = Get<SpawnPoint>("SpawnLeft");
        EnemySpawnManager.instance.TriggerSpawnEnemy(spawn, true);
        G.i.TriggerOnHeating(HeatState.Heating);
        Host.Run(0.5f);

        // Death at once swaps the shader to Custom/BirdMask, zeroes _Forwards, disables
        // RotatePlayer and relists the held spawn point.
        G.i.TriggerPlayerDeath();
        float angle = bird.transform.localRotation.eulerAngles.z;
        Assert.Equal("Custom/BirdMask", bird.material.shader.name);
        Assert.Equal(0f, bird.material.GetFloat("_Forwards"));
        Assert.False(Get<RotatePlayer>("Player").enabled);
        Assert.Contains(spawn, EnemySpawnManager.instance.spawnPoints);
        // The bird fades between 0.25 and 0.55 s after death, the trail with it, while its angle
        // stays where death left it.
        Host.Run(0.25f);
        Assert.InRange(bird.color.a, 0.05f, 0.95f);
        Host.Run(0.3f);
        Assert.Equal(0f, bird.color.a);
        Assert.Equal(0f, Alpha("TrailStandard"));
        Assert.Equal(angle, bird.transform.localRotation.eulerAngles.z);
    }

    [Fact]
    public void TrailCrossFadesPerHeatStateInvulnerabilityAndFlipsAtTheBounceSpeed()
    {
        Host.Run(2.1f);
        // Each heat or invulnerability change crossfades trails within 0.25 to 0.85 s: Heating
        // shows TrailPowerdown and TrailGlow, TriggerHeating(5) ZombieGlow, invulnerability
        // TrailInvul over ZombieGlow, and its end TrailStandard again.
        Assert.Equal(new[] { 1f, 0f, 0f, 0f }, new[] { Alpha("TrailStandard"), Alpha("TrailPowerdown"), Alpha("ZombieGlow"), Alpha("TrailInvul") });
        G.i.TriggerOnHeating(HeatState.Heating);
        Host.Run(0.85f);
        Assert.Equal(new[] { 0f, 1f, 1f }, new[] { Alpha("TrailStandard"), Alpha("TrailPowerdown"), Alpha("TrailGlow") });
        G.i.TriggerHeating(5);
        Host.Run(0.45f);
        Assert.Equal(1f, Alpha("ZombieGlow"));
        G.i.TriggerPlayerInvul(true);
        Host.Run(0.25f);
        Assert.Equal(new[] { 1f, 0f }, new[] { Alpha("TrailInvul"), Alpha("ZombieGlow") });
        G.i.TriggerPlayerInvul(false);
        Host.Run(0.45f);
        Assert.Equal(new[] { 1f, 0f }, new[] { Alpha("TrailStandard"), Alpha("TrailInvul") });

        // The trail's y scale flips sign at once on TriggerBounceIncrease(13) with
        // TriggerPlayerChange(true), settles at -1 within 0.12 s, and after a deactivate and
        // reactivate and TriggerHeating(0) reaches 1.5.
        Transform trail = Find("Trail").transform;
        Assert.True(trail.localScale.y > 1.2f);
        G.i.TriggerBounceIncrease(13);
        G.i.TriggerPlayerChange(true);
        Assert.True(trail.localScale.y < -1.2f);
        Host.Run(0.12f);
        Assert.Equal(-1f, trail.localScale.y);
        trail.gameObject.SetActive(false);
        trail.gameObject.SetActive(true);
        Host.Run(1.6f);
        G.i.TriggerHeating(0);
        Host.Run(2.9f);
        Assert.Equal(1.5f, trail.localScale.y);
    }

    [Fact]
    public void ShieldRaisesTheBirdAndFadesTheGlowsThenRestoresItAndFadesTheShieldAtItsEnd()
    {
        Host.Run(1.6f);
        G.i.TriggerOnHeating(HeatState.Heating);
        Host.Run(0.85f);
        Assert.Equal(1f, Alpha("TrailGlow"));
        // The shield lifts the bird to sorting order 2 and hides TrailGlow within 0.1 s; ending it
        // restores order 1 at once and fades Shield out between 0.25 and 0.55 s.
        G.i.TriggerPlayerShield(true);
        Assert.Equal(2, Get<SpriteRenderer>("Player").sortingOrder);
        Host.Run(0.1f);
        Assert.Equal(0f, Alpha("TrailGlow"));
        Assert.Equal(1f, Alpha("Shield"));
        G.i.TriggerPlayerShield(false);
        Assert.Equal(1, Get<SpriteRenderer>("Player").sortingOrder);
        Host.Run(0.25f);
        Assert.InRange(Alpha("Shield"), 0.05f, 0.95f);
        Host.Run(0.3f);
        Assert.Equal(0f, Alpha("Shield"));
    }

    [Fact]
    public void OnlyThePlayerEnteringAGateTriggerSwingsItOpenOnTheRightAndClosedOnTheLeft()
    {
        Host.Frame();
        Collider2D player = Get<Collider2D>("Player");
        // A Bomb collider in the right trigger leaves the gate at 0; only the player swings it to
        // 45, and the left trigger then swings it through the middle to -45 in 0.3 s.
        Host.Touch(Find("GateTriggerRight"), Get<Collider2D>("Bomb"));
        Host.Run(0.3f);
        Assert.Equal(0f, Angle("Gate"));
        Host.Touch(Find("GateTriggerRight"), player);
        Host.Run(0.3f);
        Assert.Equal(45f, Angle("Gate"));
        Host.Touch(Find("GateTriggerLeft"), player);
        Host.Run(0.1f);
        Assert.InRange(Angle("Gate"), -44f, 44f);
        Host.Run(0.2f);
        Assert.Equal(-45f, Angle("Gate"));
    }

    [Fact]
    public void BirdTurnsPerHeatStateOnlyFromGameOnAndReturnsOnInvulnerability()
    {
        Host.Frame();
        // Zombie heat before the game starts leaves the bird at 0.
        G.i.TriggerOnHeating(HeatState.Zombie);
        Host.Run(1f);
        Assert.Equal(0f, Angle("Player"));
        ToStartGame();
        G.i.DelayedStartGame(0f);
        Host.Run(0.1f);
        Assert.True(Get<RotatePlayer>("Player").enabled);

        // Heating turns the bird to 30 between 0.75 and 1.55 s; Overheat snaps it to 0 and turns
        // it to 60 within 0.3 s; invulnerability brings it back to 0 within 0.25 s.
        G.i.TriggerOnHeating(HeatState.Heating);
        Host.Run(0.75f);
        Assert.InRange(Angle("Player"), 1f, 29f);
        Host.Run(0.8f);
        Assert.Equal(30f, Angle("Player"));
        G.i.TriggerOnHeating(HeatState.Overheat);
        Assert.Equal(0f, Angle("Player"));
        Host.Run(0.3f);
        Assert.Equal(60f, Angle("Player"));
        G.i.TriggerPlayerInvul(true);
        Host.Run(0.25f);
        Assert.Equal(0f, Angle("Player"));
    }

    [Fact]
    public void TriggerOnHeatingFiresOnlyOnAChangeOfHeatState()
    {
        int heard = 0;
        G.i.OnHeating += state => heard++;
        // A repeated Heating is not heard; the change to Standard is.
        G.i.TriggerOnHeating(HeatState.Heating);
        G.i.TriggerOnHeating(HeatState.Heating);
        Assert.Equal(1, heard);
        G.i.TriggerOnHeating(HeatState.Standard);
        Assert.Equal(2, heard);
    }
}

/*
 * Checks spawn points leaving and rejoining EnemySpawnManager.instance.spawnPoints when held,
 * bombed, touched or reserved, plus the bomb's fade and the enemy's timed shot, path and death.
 * Time moves by Host.Frame and Host.Run at 1/60 s a frame, so each timed step is pinned between
 * two Run checkpoints.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests : SceneTest
{
    [Fact]
    public void BombFadesAndFreesSpawnPointsOnceEachAndAHolderTouchedByIt()
    {
        Host.Frame();
        var listed = EnemySpawnManager.instance.spawnPoints;
        SpawnPoint left = Get<SpawnPoint>("SpawnLeft"), right = Get<SpawnPoint>("SpawnRight");
        EnemySpawnHolder holder = Get<EnemySpawnHolder>("Enemy");
        holder.HoldSpawn(right);
        Assert.DoesNotContain(right, listed);

        // Bombing relists the held right point without duplicating left, which was already listed,
        // so each appears exactly once.
        G.i.TriggerBombFire();
        Assert.Equal(1, listed.Count(p => p == left));
        Assert.Equal(1, listed.Count(p => p == right));
        holder.HoldSpawn(right);
        Assert.DoesNotContain(right, listed);
        // The bomb's alpha is mid-fade at 0.25 s and 0 by 0.55 s, so its fade ends inside that
        // window.
        Host.Run(0.25f);
        Assert.InRange(Get<SpriteRenderer>("Bomb").color.a, 0.05f, 0.95f);
        Host.Run(0.3f);
        Assert.Equal(0f, Get<SpriteRenderer>("Bomb").color.a);

        // Even fully faded, the bomb's collider still frees the point of a holder it touches.
        Host.Touch(Find("Enemy"), Get<Collider2D>("Bomb"));
        Assert.Contains(right, listed);
    }

    [Fact]
    public void SpawnPointIsUsedWhileHeldThenListedAgainAndTheProxyReservesItsPositionEightSeconds()
    {
        Host.Frame();
        EnemySpawnManager manager = EnemySpawnManager.instance;
        SpawnPoint left = Get<SpawnPoint>("SpawnLeft");
        Assert.Equal(new[] { left, Get<SpawnPoint>("SpawnRight") }, manager.spawnPoints);
        Assert.Null(Find("SpawnProxy").transform.parent);
        Assert.Equal(new[] { new Vector3(0f, 4f, 0f) }, manager.usedSpawnPositions);

        // Left stays out through 7.9 s after the trigger and is back by 8.1 s, when the reserved
        // (0, 4, 0) position and the SpawnProxy object are gone too.
        manager.TriggerSpawnEnemy(left, true);
        Assert.DoesNotContain(left, manager.spawnPoints);
        Host.Run(7.9f);
        Assert.DoesNotContain(left, manager.spawnPoints);
        Assert.NotEmpty(manager.usedSpawnPositions);
        Host.Run(0.2f);
        Assert.Contains(left, manager.spawnPoints);
        Assert.Empty(manager.usedSpawnPositions);
        Assert.DoesNotContain(Host.Objects, o => o.name == "SpawnProxy");
    }

    [Fact]
    public void EnemyWaitsThenFreesItsSpawnFiresMovesTowardTheMiddleAndExplodesOnThePlayer()
    {
        Host.Frame();
        SpawnPoint right = Get<SpawnPoint>("SpawnRight");
        Get<EnemySpawnHolder>("Enemy").HoldSpawn(right);
        Transform enemy = Find("Enemy").transform;
        Assert.Equal(1f, Get<Renderer>("Enemy").material.GetFloat("_Forwards"));
        Host.Run(2.3f);
        Assert.Equal(new Vector3(3f, 2f, 0f), enemy.position);
        Assert.Equal(0f, Alpha("EnemyTrail"));
        Assert.Equal(0, Count("sound: fireSnd"));
        // The shot falls between about 2.3 and 2.45 s, and the held right point is free again by
        // then.
        Host.Run(0.15f);
        Assert.Equal(1, Count("sound: fireSnd"));
        Assert.Contains(right, EnemySpawnManager.instance.spawnPoints);
        Host.Run(1.55f);
        // 1.55 s later the enemy has moved 3 units at 225 degrees: (3 - 2.12, 2 - 2.12), about
        // (0.88, -0.12).
        Assert.Equal(new Vector3(3f - 3f * Mathf.Cos(Mathf.Deg2Rad * 45f), 2f - 3f * Mathf.Sin(Mathf.Deg2Rad * 45f), 0f), enemy.position);
        Assert.Equal(new[] { 1f, 0f }, new[] { Alpha("EnemyTrail"), Alpha("EnemyGlow") });

        Host.Touch(Find("Enemy"), Get<Collider2D>("Player"));
        // The extra frame lets the queued Destroy remove Enemy.
        Host.Frame();
        Assert.Equal(1, Count("sound: g1Death"));
        Assert.DoesNotContain(Host.Objects, o => o.name == "Enemy");
    }

    [Fact]
    public void HitPlayerStopsAPendingLaunch()
    {
        // HitPlayer at 1 s, before the shot window, leaves the enemy silent and at (3, 2, 0)
        // through 3 s.
        Host.Run(1f);
        Get<MoveToMid>("Enemy").HitPlayer();
        Host.Run(2f);
        Assert.Equal(0, Count("sound: fireSnd"));
        Assert.Equal(new Vector3(3f, 2f, 0f), Find("Enemy").transform.position);
    }
}

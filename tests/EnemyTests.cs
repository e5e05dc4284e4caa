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

        G.i.TriggerBombFire();
        Assert.Equal(1, listed.Count(p => p == left));
        Assert.Equal(1, listed.Count(p => p == right));
        holder.HoldSpawn(right);
        Assert.DoesNotContain(right, listed);
        Host.Run(0.25f);
        Assert.InRange(Get<SpriteRenderer>("Bomb").color.a, 0.05f, 0.95f);
        Host.Run(0.3f);
        Assert.Equal(0f, Get<SpriteRenderer>("Bomb").color.a);

        Host.Touch(Find("Enemy"), Get<Collider2D>("Bomb"));
        Assert.Contains(right, listed);
    }
}

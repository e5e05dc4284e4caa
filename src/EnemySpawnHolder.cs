using UnityEngine;

/// <summary>
/// Tells the spawn manager which spawn point is held by this object, so other code can mark it used
/// or free it again.
/// </summary>
public class EnemySpawnHolder : MonoBehaviour
{
    public SpawnPoint spawnPos;

    public EnemySpawnHolder()
    {
    }

    public void HoldSpawn(SpawnPoint newSpawnPos)
    {
        this.spawnPos = newSpawnPos;
        // Testing the instance as a bool is Unity's null check, so holding a spawn with no manager
        // in the scene just stores the point.
        if (EnemySpawnManager.instance)
            EnemySpawnManager.instance.TriggerSpawnEnemy(this.spawnPos, true);
    }

    public void ReleaseSpawn()
    {
        if (EnemySpawnManager.instance)
            EnemySpawnManager.instance.TriggerSpawnEnemy(this.spawnPos, false);
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (!(col.tag == "bomb"))
            return;
        // Only an object tagged "bomb" frees the spawn early, and freeing goes through the same
        // manager event as holding.
        this.ReleaseSpawn();
    }
}

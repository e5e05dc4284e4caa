/*
 * Tracks whether this point is free through its entry in EnemySpawnManager.spawnPoints. Using the
 * point removes it from the list and blocks spawning. It returns after timeTillCanSpawn seconds,
 * on player death, or when the manager reports it released.
 */
using UnityEngine;

public class SpawnPoint : MonoBehaviour
{
    public bool canSpawn = true;
    private bool isStarting = true;
    public float timeTillCanSpawn = 8f;
    private float t;

    private void Awake()
    {
        EnemySpawnManager.instance.OnSpawnEnemy += this.HandleOnSpawnEnemy;
    }

    private void HandleOnSpawnEnemy(SpawnPoint spawnPoint, bool isHeld)
    {
        // The manager's event reaches every point, so each point filters for itself.
        if (spawnPoint != this)
            return;
        if (isHeld)
            this.UseSpawn();
        else
        {
            if (isHeld)
                return;
            this.ResetSpawnPoint();
        }
    }

    private void Start()
    {
        EnemySpawnManager.instance.spawnPoints.Add(this);
        G.i.OnPlayerDeath += this.HandleOnPlayerDeath;
    }

    private void HandleOnPlayerDeath()
    {
        this.ResetSpawnPoint();
    }

    private void Update()
    {
        if (this.canSpawn)
            return;
        if (this.isStarting)
            this.isStarting = false;
        // The timer runs only while the point is blocked. With 8 seconds, the point is listed
        // again on the first frame after t reaches 8.
        if (this.t < this.timeTillCanSpawn)
            this.t += Time.deltaTime;
        else
            this.ResetSpawnPoint();
    }

    public void UseSpawn()
    {
        EnemySpawnManager.instance.spawnPoints.Remove(this);
        this.canSpawn = false;
    }

    public void ResetSpawnPoint()
    {
        // The Contains check keeps a point listed only once, even when it is reset while already
        // free.
        if (!EnemySpawnManager.instance.spawnPoints.Contains(this))
            EnemySpawnManager.instance.spawnPoints.Add(this);
        this.isStarting = true;
        this.canSpawn = true;
        this.t = 0.0f;
    }
}

using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Singleton, accessed through EnemySpawnManager.instance; lists the free spawn points and the
/// reserved spawn positions, and tells the points when an enemy holds or frees one.
/// </summary>
public class EnemySpawnManager : MonoBehaviour
{
    public List<SpawnPoint> spawnPoints = new List<SpawnPoint>();
    public List<Vector3> usedSpawnPositions = new List<Vector3>();

    public delegate void SpawnEvent(SpawnPoint spawnPoint, bool isHeld);
    public event SpawnEvent OnSpawnEnemy;

    private static EnemySpawnManager _instance;

    public void TriggerSpawnEnemy(SpawnPoint spawnPoint, bool isHeld)
    {
        if (OnSpawnEnemy != null)
            OnSpawnEnemy(spawnPoint, isHeld);
    }

    public static EnemySpawnManager instance
    {
        get
        {
            if (!_instance) _instance = FindObjectOfType(typeof(EnemySpawnManager)) as EnemySpawnManager;
            return _instance;
        }
    }
}

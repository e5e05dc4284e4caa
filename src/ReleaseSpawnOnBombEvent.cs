using UnityEngine;

/// <summary>
/// Frees the SpawnPoint on this object whenever a bomb fires.
/// </summary>
public class ReleaseSpawnOnBombEvent : MonoBehaviour
{
    private SpawnPoint spawn;

    private void Awake()
    {
        this.spawn = this.GetComponent<SpawnPoint>();
        G.i.OnFireBomb += this.HandleOnFireBomb;
    }

    private void HandleOnFireBomb()
    {
        // Runs even for a free point, which stays listed once.
        this.spawn.ResetSpawnPoint();
    }

    private void Update()
    {
    }
}

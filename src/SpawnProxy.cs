/*
 * Detaches from its parent and reserves its world position in usedSpawnPositions for 8 seconds,
 * then frees that position and destroys itself.
 */
using UnityEngine;

public class SpawnProxy : MonoBehaviour
{
    public float timeToHoldSpawnPos = 8f;
    private float t;
    private Vector3 pos;

    private void Start()
    {
        // This overrides any Inspector value, so the hold always lasts 8 seconds.
        this.timeToHoldSpawnPos = 8f;
        this.transform.parent = null;
        this.pos = this.transform.position;
        EnemySpawnManager.instance.usedSpawnPositions.Add(this.pos);
    }

    private void Update()
    {
        if (this.t < this.timeToHoldSpawnPos)
        {
            this.t += Time.deltaTime;
        }
        else
        {
            EnemySpawnManager.instance.usedSpawnPositions.Remove(this.pos);
            Object.Destroy(this.gameObject);
        }
    }
}

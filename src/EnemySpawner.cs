/*
 * An empty component with only a default constructor; it adds no behaviour.
 */
using UnityEngine;

public class EnemySpawner : MonoBehaviour
{
    public EnemySpawner()
    {
    }
}

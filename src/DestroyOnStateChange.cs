/*
 * Destroys its GameObject when the game enters the configured state, and removes the handler on
 * destruction.
 */
using UnityEngine;

public class DestroyOnStateChange : MonoBehaviour
{
    public GameState desiredState;

    private void Start()
    {
        G.i.OnStateChange += this.HandleOnStateChange;
    }

    private void OnDestroy()
    {
        // Unity's null check skips unsubscribing once G.i no longer exists.
        if (G.i == null)
            return;
        G.i.OnStateChange -= this.HandleOnStateChange;
    }

    private void HandleOnStateChange(GameState state)
    {
        if (state != this.desiredState)
            return;
        Object.Destroy(this.gameObject);
    }
}

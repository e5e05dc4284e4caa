/*
 * Moves this object's sprite to sorting layer ID 0 on the first change into GameState.Game, then
 * stops listening so it runs only once.
 */
using UnityEngine;

public class AdjustSortingOnGameStart : MonoBehaviour
{
    private void Awake()
    {
        G.i.OnStateChange += this.HandleOnStateChange;
    }

    private void HandleOnStateChange(GameState nextState)
    {
        if (nextState != GameState.Game)
            return;
        this.GetComponent<SpriteRenderer>().sortingLayerID = 0;
        G.i.OnStateChange -= this.HandleOnStateChange;
    }
}

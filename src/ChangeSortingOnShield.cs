/*
 * Raises this sprite's sorting order to 2 while the player's shield is active and puts back its
 * Awake-time order when the shield ends.
 */
using UnityEngine;

public class ChangeSortingOnShield : MonoBehaviour
{
    private SpriteRenderer spr;
    private int origLayer;
    private int higherLayer = 2;

    private void Awake()
    {
        this.spr = this.GetComponent<SpriteRenderer>();
        // The order is captured once, so any change made elsewhere later is overwritten when a
        // shield ends.
        this.origLayer = this.spr.sortingOrder;
        G.i.OnPlayerShield += this.HandleOnPlayerShield;
    }

    private void HandleOnPlayerShield(bool isStart)
    {
        if (isStart)
        {
            this.spr.sortingOrder = this.higherLayer;
        }
        else
        {
            if (isStart)
                return;
            this.spr.sortingOrder = this.origLayer;
        }
    }
}

/*
 * Deactivates its GameObject as soon as G.i raises the remove-ads event.
 */
using UnityEngine;

public class SetActiveFalseOnRemoveAd : MonoBehaviour
{
    private void Awake()
    {
        G.i.OnRemoveAds += this.HandleOnRemoveAds;
    }

    private void HandleOnRemoveAds()
    {
        this.gameObject.SetActive(false);
    }
}

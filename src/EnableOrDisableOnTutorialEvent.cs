/*
 * Starts its GameObject in the opposite of shouldEnable and switches it to shouldEnable when a
 * tutorial starts.
 */
using UnityEngine;

public class EnableOrDisableOnTutorialEvent : MonoBehaviour
{
    public bool shouldEnable = true;

    private void Awake()
    {
        G.i.OnTutorial += this.HandleOnTutorial;
        // The object is flipped only when its current state equals shouldEnable; an object already
        // in the opposite state is left alone.
        if (this.gameObject.activeInHierarchy != this.shouldEnable)
            return;
        this.gameObject.SetActive(!this.shouldEnable);
    }

    private void HandleOnTutorial(bool isStart)
    {
        if (!isStart)
            return;
        this.gameObject.SetActive(this.shouldEnable);
    }
}

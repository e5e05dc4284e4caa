/*
 * While a tutorial is running, counts how long any key or the left mouse button is held and ends
 * the tutorial once that total reaches timeToHold.
 */
using UnityEngine;

public class HandleInputOnTutorialEvent : MonoBehaviour
{
    public float timeToHold = 0.5f;
    public float duration;
    private bool canInput;

    private void Awake()
    {
        G.i.OnTutorial += this.HandleOnTutorial;
    }

    private void HandleOnTutorial(bool isStart)
    {
        this.canInput = isStart;
        if (isStart)
            return;
        // The held time adds up across separate presses and is cleared only when the tutorial
        // ends.
        this.duration = 0.0f;
    }

    private void Update()
    {
        if (this.canInput)
        {
            if (Input.anyKey || Input.GetMouseButton(0))
                this.duration += Time.deltaTime;
            if (this.duration >= this.timeToHold)
            {
                this.canInput = false;
                G.i.TriggerStartTutorial(false);
            }
        }
    }
}

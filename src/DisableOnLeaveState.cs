/*
 * Deactivates its GameObject on the first state change away from desiredState, remembering the
 * previous state to detect that it left.
 */
using UnityEngine;

public class DisableOnLeaveState : MonoBehaviour
{
    public GameState desiredState;
    /// <summary>
    /// This starts at the enum's zero value, so if that equals desiredState the first non-matching
    /// change also disables the object.
    /// </summary>
    private GameState lastState;

    private void Awake()
    {
        G.i.OnStateChange += this.HandleOnStateChange;
    }

    private void HandleOnStateChange(GameState nextState)
    {
        if (nextState == this.desiredState)
        {
            Debug.Log("entering desired state");
        }
        else if (this.desiredState == this.lastState && this.gameObject.activeInHierarchy)
        {
            this.gameObject.SetActive(false);
        }
        this.lastState = nextState;
    }
}

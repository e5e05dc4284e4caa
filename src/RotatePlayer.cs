/*
 * Tilts the player by sending target angles and eased durations to a RotateTowards component
 * whenever G.i heat events arrive. The durations come from G.i's heat timing values. Awake
 * subscribes to events and disables the component. When the state changes to Game, the component
 * is enabled, which runs OnEnable to fetch the rotator and ease back to origRotation. canMove is
 * also set at that point. Death stops the rotator. While the player is invulnerable, heat events
 * only pull the angle back to origRotation.
 */
using UnityEngine;

public class RotatePlayer : MonoBehaviour {
	public float speed = 10f;						// Speed of rotation
    public EaseType heatupEase;
    public EaseType coolDownEase;
    public EaseType returnEase;
    public float rotation;
    public float heatUpRotation;
	public float powerDownRotation;
	public float overHeatRotation;

    /// <summary>
    /// Gate for every event handler: false until a Game state, and false again after death.
    /// </summary>
    private bool canMove = true;
    private Color origColor, fadedColor;
	private float t;
    /// <summary>
    /// Resting angle, taken from the inspector rotation in Awake, that cool-down, invulnerability
    /// and OnEnable all return to.
    /// </summary>
    private float origRotation;
    private bool isInvul;
    private RotateTowards rotator;
    private void Awake() {
        G.i.OnHeating += HandleOnHeating;
        origRotation = rotation;
        G.i.OnPlayerDeath += HandleOnPlayerDeath;
        G.i.OnStateChange += HandleOnStateChange;
        G.i.OnPlayerInvul += HandleOnPlayerInvul;
        canMove = false;
        enabled = false;
    }

    private void HandleOnPlayerInvul(bool isStart)
    {
        if (canMove) {
            if (isStart) {
                isInvul = true;
                // Invulnerability ends by only clearing the flag; the angle stays put until the
                // next heat event.
                rotator.ChangeRotation(origRotation, .2f, returnEase);
            }
            else {
                isInvul = false;
            }
        }
    }

    private void OnEnable() {
        if (GetComponent<RotateTowards>()) {
            rotator = GetComponent<RotateTowards>();
        }
        else {
            rotator = gameObject.AddComponent<RotateTowards>();
        }
        rotator.SetRotation(origRotation, speed);
        // For example, timeToCool 3 gives a 1 s ease back to the resting angle.
        t = G.i.timeToCool / 3.0f;
        rotator.ChangeRotation(origRotation, t, returnEase);
    }

    private void HandleOnStateChange(GameState nextState) {
        if (nextState == GameState.Game) {
            // Enabling first runs OnEnable, which assigns rotator before Start is called on it.
            this.enabled = true;
            canMove = true;
            rotator.Start();
        }
    }

    void Update() {

	}

    /// <summary>
    /// Stops the rotator and clears canMove, so later events leave the dead bird still until the
    /// next Game state.
    /// </summary>
    private void HandleOnPlayerDeath() {
        rotator.Stop();
        canMove = false;
        this.enabled = false;
    }

    private void HandleOnHeating(HeatState state) {
        if (canMove) {
            if (!isInvul) {
                // Skips the angle change when the object is inactive, though the event is still
                // received.
                if (!gameObject.activeSelf) {
                    return;
                }
                if (state == HeatState.Heating) {
                    // This is the part of the heat-up time still left, for example heatupTime 2
                    // and heatupPercent 0.25 give 2 - 0.5 = 1.5 s.
                    t = G.i.heatupTime - (G.i.heatupTime * G.i.heatupPercent);
                    rotator.ChangeRotation(heatUpRotation, t, heatupEase);
                }
                else if (state == HeatState.Overheat) {
                    // Sets the rotator to 0 first, so the overheat tilt always starts from level.
                    rotator.SetRotation(0f, speed);
                    t = (G.i.heatupTime - (G.i.heatupTime * (1 - G.i.heatupPercent))) / G.i.increaseFactor - 0.322222f * G.i.heatupTime / G.i.timeToCool;
                    rotator.ChangeRotation(overHeatRotation, t, heatupEase);
                }
                else if (state == HeatState.Standard) {
                    // Cool-down time grows with the heat percent, for example timeToCool 3 and
                    // heatupPercent 0.25 give 0.75 s.
                    t = G.i.timeToCool * G.i.heatupPercent;
                    rotator.ChangeRotation(origRotation, t, coolDownEase);
                }
                else if (state == HeatState.Zombie) {
                    t = G.i.heatupTime -(G.i.heatupTime * G.i.heatupPercent);
                    rotator.ChangeRotation(.5f, t, heatupEase);
                }
                else if (state == HeatState.GrumzyZombie) {
                    t = 0.3222f * (G.i.heatupTime / G.i.increaseFactor);
                    rotator.ChangeRotation(-.5f, t, heatupEase);
                }
            }
            else {
                // While invulnerable, any heat event eases back to the resting angle in 0.1 s.
                rotator.ChangeRotation(origRotation, .1f);
            }
        }
    }
}

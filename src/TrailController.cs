/*
 * Crossfades a set of trail sprites and eases the trail's scale in response to G.i player and heat
 * events. The sprites are standard, power-down, invulnerable and grumzy, plus two glows. Awake
 * adds a FadeTowards to each sprite and finds or adds a ScaleTowards. OnEnable resets scale and
 * rotation and hides all sprites. After 1.45 s it subscribes to events, and at 1.6 s it fades in
 * the standard look and grows to origScale. Each look method sets the fade target of every sprite
 * at once. shouldFadeGlow lets a shield keep the look methods away from the glow sprites.
 * OnDisable restores alphas and scale and unsubscribes.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class TrailController : MonoBehaviour {

    /// <summary>
    /// Base fade time that each look multiplies; with 0.4, duration/2 is 0.2 s and duration*5 is 2
    /// s.
    /// </summary>
    public float duration;
    public SpriteRenderer sprGlow, zombieGlow;		// Alpha 0-1 on glow
    public SpriteRenderer standardRender, powerdownRender, invulRender, grumzyRender;

    private bool shouldFadeGlow = true;
    private FadeTowards standardFade, pdFade, invFade, grumFade, glowFade, zombieFade;
    private ScaleTowards scaler;
    private Sprite currentSprite, nextSprite;
    /// <summary>
    /// Resting scale, read in Awake. The sign of its y follows direction flips.
    /// </summary>
    private Vector3 origScale;
    /// <summary>
    /// Stretched scale used while heating and as the starting scale on enable.
    /// </summary>
    public Vector3 targetScale;
    /// <summary>
    /// Countdown in seconds run by Update after invulnerability starts; it is reset to startTime
    /// when it expires.
    /// </summary>
    private float time = 5.2f, startTime = 5.2f;
    public Vector3 startRotation, startScale;
    public EaseType easer, easer2, trailEaser, bounceEaser;
    /// <summary>
    /// Seconds for the scale to settle after a direction flip, chosen from speed1–speed3 by bounce
    /// count.
    /// </summary>
    private float currentSpeed;
    public float speed1, speed2, speed3;
    private bool shouldCount, wasCounting;
    public bool isInvul;
    /// <summary>
    /// Last HandleOnHeatUp code; 6 matches no branch, so the first code received is never dropped
    /// as a repeat.
    /// </summary>
    private int currentState;
    private HeatState currentHeatState;
    private BounceCoroutine bouncey;

    private void Awake() {
        // Must come before OnEnable's DisableTrail, since every look method uses these FadeTowards
        // fields.
        StartFadeTowards();
        if (GetComponent<ScaleTowards>()) {
            scaler = GetComponent<ScaleTowards>();
        }
        else {
            scaler = gameObject.AddComponent<ScaleTowards>();
        }
        // Read here, before OnEnable overwrites localScale.
        origScale = transform.localScale;
    }

    private void OnEnable() {
        
        currentState = 6;
        currentSpeed = speed1;
        // Forces y positive because a direction flip may have left it negative when the object was
        // disabled; targetScale flips back with it.
        if (origScale.y < 0) {
            origScale.y *= -1;
            targetScale.y *= -1;
        }
        // Starts stretched, then shrinks to startScale over 0.1 s.
        transform.localScale = targetScale;
        transform.localRotation = Quaternion.Euler(startRotation);
        DisableTrail();
        scaler.SetScaleParams(origScale, startScale, origScale, .1f);
        scaler.ChangeScale(startScale, .1f, easer);
        // Events raised during the first 1.45 s after enabling are not received.
        StartCoroutine(Auto.Wait(1.45f, () => {
            G.i.OnHeating += HandleOnHeating;
            G.i.OnHeatUp += HandleOnHeatUp;
            G.i.OnBounceIncrease += HandleOnBounceIncrease;
            G.i.OnPlayerInvul += HandleOnPlayerInvul;
            G.i.OnPlayerChangeDirection += HandleOnPlayerChangeDirection;
            G.i.OnPlayerDeath += HandleOnPlayerDeath;
            G.i.OnPlayerShield += HandleOnPlayerShield;
        }));
        // A heat event between 1.45 s and 1.6 s can stop this callback, because the handlers call
        // StopAllCoroutines.
        StartCoroutine(Auto.Wait(1.6f, () => {
            Standard();
            scaler.ChangeScale(origScale, .5f, easer);
        }));
    }

    private void HandleOnPlayerShield(bool isStart)
    {
        // The glows fade out over duration/6 and the look methods then leave them alone. When the
        // shield ends they stay dark until a later look fades them.
        if (isStart) {
            shouldFadeGlow = false;
            zombieFade.ChangeColor(0, duration / 6);
            glowFade.ChangeColor(0, duration / 6);
        }
        else {
            shouldFadeGlow = true;
        }
    }

    //Clean up Event Listeners
    private void OnDisable() {
        // Every other sprite takes standardRender's RGB with alpha 0; only the standard sprite is
        // left opaque.
        Color c = standardRender.color;
        c.a = 1;
        standardRender.color = c;
        c.a = 0;
        sprGlow.color = c;
        zombieGlow.color = c;
        grumzyRender.color = c;
        powerdownRender.color = c;
        invulRender.color = c;
        transform.localScale = Vector3.one;
        // Unsubscribing is skipped when G.i is null.
        if (G.i != null) {
            G.i.OnBounceIncrease -= HandleOnBounceIncrease;
            G.i.OnPlayerInvul -= HandleOnPlayerInvul;
            G.i.OnPlayerChangeDirection -= HandleOnPlayerChangeDirection;
            G.i.OnPlayerDeath -= HandleOnPlayerDeath;
            G.i.OnHeating -= HandleOnHeating;
            G.i.OnHeatUp -= HandleOnHeatUp;
            G.i.OnPlayerShield -= HandleOnPlayerShield;
        }
    }

	private void Start () {}

    private void HandleOnPlayerDeath() {
        DisableTrail();
    }

    private void HandleOnPlayerInvul(bool isStart) {
        if (isStart) {
            Invul();
            isInvul = true;
            // Only starts the Update countdown, so the invulnerable look fades back through
            // ReturnToNormal about 5.2 s later.
            FadeInvul(3.8f);
        }
        else if (!isStart) {
            Standard();
            isInvul = false;
        }
    }

    private void FadeInvul(float duration) {
        shouldCount = true;
    }

    private void HandleOnHeating(HeatState state) {
        // A repeated non-Standard state is ignored; Standard is always handled so a scale revert
        // can run again.
        if (state == currentHeatState && state != HeatState.Standard) {
            return;
        }
        if (!isInvul && state != HeatState.Standard) {
            // Cancels pending delayed actions, such as an Overheat scale pop or the OnEnable
            // callbacks.
            StopAllCoroutines();
        }
        if (state == HeatState.Heating) {
            if (!isInvul) {
                Powerdown();
            }
            // The stretch runs even while invulnerable; only the sprite look is held back.
            scaler.ChangeScale(targetScale, 2.8f, trailEaser);
        }
        else if (state == HeatState.Overheat) {
            if (!isInvul) {
                Grumzy();
            }
            // Overheat pops: it snaps to origScale, after 0.4 s snaps to targetScale, then eases
            // back over 0.3 s.
            transform.localScale = origScale;
            StartCoroutine(Auto.Wait(.4f, () => {
                transform.localScale = targetScale;
                RevertScale();
            }));
        }
        else if (state == HeatState.Standard) {
            if (!isInvul) {
                Standard();
            }
            // Reverts only when the scale is not already at rest.
            if (transform.localScale != origScale) {
                RevertScale();
            }
        }
        else if (state == HeatState.FinishedOverheat) {
            if (!isInvul) {
                Standard();
            }
            if (transform.localScale != origScale) {
                RevertScale();
            }
        }
        else if (state == HeatState.Zombie) {
            if (!isInvul) {
                Zombie();
            }
        }
        currentHeatState = state;
    }

    /// <summary>
    /// Integer version of HandleOnHeating: 0 acts like Heating, 1 like Overheat, 2–4 restore the
    /// standard look and scale, and 5 applies Zombie. Any other code is only recorded. Code 2 is
    /// never dropped as a repeat and never stops coroutines.
    /// </summary>
    private void HandleOnHeatUp(int state) {
        if (state == currentState && state != 2) {
            return;
        }
        if (!isInvul && state != 2) {
            StopAllCoroutines();
        }
        if (state == 0) {
            if (!isInvul) {
                Powerdown();
            }
            scaler.ChangeScale(targetScale, 2.8f, trailEaser);
        }
        else if (state == 1) {
            if (!isInvul) {
                Grumzy();
            }
            transform.localScale = origScale;
            StartCoroutine(Auto.Wait(.4f, () => {
                transform.localScale = targetScale;
                RevertScale();
            }));
        }
        else if (state == 2) {
            if (!isInvul) {
                Standard();
            }
            if (transform.localScale != origScale) {
                RevertScale();
            }
        }
        else if (state == 3) {
            if (!isInvul) {
                Standard();
            }
            if (transform.localScale != origScale) {
                RevertScale();
            }
        }
        else if (state == 4) {
            if (!isInvul) {
                Standard();
            }
            if (transform.localScale != origScale) {
                RevertScale();
            }
        }
        else if (state == 5) {
            if (!isInvul) {
                Zombie();
            }
        }
        currentState = state;
    }

    private void RevertScale() {
        scaler.ChangeScale(origScale, .3f, easer2);
    }

    /// <summary>
    /// Negates y on the live scale and on both stored scales, so later reverts keep the new facing.
    /// For example, origScale (1,1,1) mid-stretch at (1,1.5,1) becomes (1,-1.5,1) and eases to
    /// (1,-1,1) over currentSpeed seconds.
    /// </summary>
    private void HandleOnPlayerChangeDirection(bool isStart)
    {
        StopAllCoroutines();
        Vector3 bounceLocal = new Vector3(transform.localScale.x, -transform.localScale.y, transform.localScale.z);
        targetScale.y *= -1;
        origScale.y *= -1;
        transform.localScale = bounceLocal;
        scaler.ChangeScale(origScale, currentSpeed, bounceEaser);
    }

    private void HandleOnBounceIncrease(int numBounces) {
        float s = speed1;
        // Bands: below 8 bounces gives speed1, 8–12 gives speed2, 13 or more gives speed3; 10
        // bounces selects speed2.
        if (numBounces < 8) {
            s = speed1;
        }
        else if (numBounces >= 8 && numBounces < 13) {
            s = speed2;
        }
        else if (numBounces >= 13) {
            s = speed3;
        }
        currentSpeed = s;
    }

	private void Update () {
        if (shouldCount) {
            // Counts frame time down from 5.2 s; the first frame that finds it below zero resets
            // it and restores the normal look.
            if (time >= 0) {
                time -= Time.deltaTime;
            }
            else if (time < 0) {
                shouldCount = false;
                time = startTime;
                ReturnToNormal();
            }
        }
	}

    /// <summary>
    /// Adds new components on each call, so it runs once, from Awake.
    /// </summary>
    private void StartFadeTowards() {
        standardFade = standardRender.gameObject.AddComponent<FadeTowards>();
        pdFade = powerdownRender.gameObject.AddComponent<FadeTowards>();
        invFade = invulRender.gameObject.AddComponent<FadeTowards>();
        grumFade = grumzyRender.gameObject.AddComponent<FadeTowards>();
        glowFade = sprGlow.gameObject.AddComponent<FadeTowards>();
        zombieFade = zombieGlow.gameObject.AddComponent<FadeTowards>();
    }

    /// <summary>
    /// Like Standard but slower: the standard sprite fades in over duration*5 and the invulnerable
    /// one fades out over duration*1.5.
    /// </summary>
    private void ReturnToNormal() {
        if (shouldFadeGlow) {
            zombieFade.ChangeColor(0f, duration / 2);
            glowFade.ChangeColor(0f, duration);
        }
        standardFade.ChangeColor(1f, duration * 5);
        grumFade.ChangeColor(0f, duration / 2);
        pdFade.ChangeColor(0f, duration);
        invFade.ChangeColor(0f, duration * 1.5f);
    }

    private void Standard() {
        if (shouldFadeGlow) {
            zombieFade.ChangeColor(0f, duration / 2);
            glowFade.ChangeColor(0f, duration);
        }
        standardFade.ChangeColor(1f, duration);
        grumFade.ChangeColor(0f, duration / 2);
        pdFade.ChangeColor(0f, duration);
        invFade.ChangeColor(0f, duration);
    }

    private void Powerdown() {
        if (shouldFadeGlow) {
            glowFade.ChangeColor(1, duration * 2);
            zombieFade.ChangeColor(0f, duration / 2);
        }
        grumFade.ChangeColor(0f, duration / 2);
        standardFade.ChangeColor(0f, duration);
        pdFade.ChangeColor(1, duration / 2);
        invFade.ChangeColor(0f, duration);
    }

    private void Invul() {
        if (shouldFadeGlow) {
            zombieFade.ChangeColor(0f, duration / 2);
            glowFade.ChangeColor(0f, duration / 2);
        }
        grumFade.ChangeColor(0f, duration);
        standardFade.ChangeColor(0f, duration);
        pdFade.ChangeColor(0f, duration);
        invFade.ChangeColor(1, duration / 2);
    }

    /// <summary>
    /// Here shouldFadeGlow gates the grumzy and zombie fades, not the main glow. During a shield,
    /// Zombie leaves those two sprites as they are.
    /// </summary>
    private void Zombie() {
        if (shouldFadeGlow) {
            grumFade.ChangeColor(0f, duration);
            zombieFade.ChangeColor(1, duration);
        }
        glowFade.ChangeColor(0f, duration * 4);
        standardFade.ChangeColor(0f, duration);
        pdFade.ChangeColor(0f, duration * 4);
        invFade.ChangeColor(0f, duration);
    }

    private void Grumzy() {
        if (shouldFadeGlow) {
            zombieFade.ChangeColor(0f, duration * 2);
            glowFade.ChangeColor(0f, duration / 2);
        }
        grumFade.ChangeColor(1, duration * 3);
        standardFade.ChangeColor(0f, duration / 2);
        pdFade.ChangeColor(0f, duration);
        invFade.ChangeColor(0f, duration);
    }

    /// <summary>
    /// Fades every sprite to 0 over duration/2; the glows are faded only when shouldFadeGlow is
    /// set.
    /// </summary>
    private void DisableTrail() {
        if (shouldFadeGlow) {
            zombieFade.ChangeColor(0f, duration/2);
            glowFade.ChangeColor(0f, duration/2);
        }
        grumFade.ChangeColor(0f, duration/2);
        standardFade.ChangeColor(0f, duration/2);
        pdFade.ChangeColor(0f, duration/2);
        invFade.ChangeColor(0f, duration/2);
    }
}

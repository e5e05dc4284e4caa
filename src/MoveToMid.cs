/*
 * Drives a spawned enemy. On Start it sets up its material's mask and direction and waits
 * duration. After a further 1.4 seconds it frees its spawn holder, shows its trail, plays the fire
 * sound and moves for 1.5 seconds toward an angled target. Disabling, including through HitPlayer,
 * stops every pending wait and movement.
 */
using UnityEngine;

public class MoveToMid : MonoBehaviour
{
    public float angle = 45f;
    public float duration = 1f;
    public EaseType easer;
    public Vector3 target;
    public AudioSource fireSnd;
    public SpriteRenderer trail;
    public SpriteRenderer glow;
    [HideInInspector]
    public EnemySpawnHolder spawnHolder;
    private Material mat;

    public MoveToMid()
    {
    }

    private void Start()
    {
        if (GetComponent<DestroyOnTriggerEnter2D>())
            GetComponent<DestroyOnTriggerEnter2D>().explosionSnd = AudioManager.instance.g1Death;
        // Fades the trail out almost at once; Move fades it back in when the enemy launches.
        StartCoroutine(trail.FadeSprite(1f, 0.0f, 0.05f, 0.0f, null));
        this.mat = GetComponentInChildren<SpriteRenderer>().material;
        this.mat.SetFloat("_MaskPosition", 0.0f);
        if (this.transform.position.x > 0.0f)
        {
            this.mat.SetFloat("_Forwards", 1f);
            this.StartCoroutine(Auto.Wait(this.duration, this.Move));
        }
        else
        {
            this.mat.SetFloat("_Forwards", 0.0f);
            // Enemies at or left of x = 0 negate the angle, so 45 becomes -45.
            this.angle *= -1f;
            this.StartCoroutine(Auto.Wait(this.duration, this.Move));
        }
    }

    public void HitPlayer()
    {
        this.enabled = false;
    }

    private void OnDisable()
    {
        this.StopAllCoroutines();
    }

    private void Move()
    {
        this.StartCoroutine(Auto.Wait(1.4f, () =>
        {
            if (this.spawnHolder != null)
                this.spawnHolder.ReleaseSpawn();
            if (this.trail != null)
                this.StartCoroutine(this.trail.FadeSprite(0.0f, 1f, 0.2f, 0.0f, null));
            // The negated x is passed as the distance argument; an enemy at x = 3 passes -3 along
            // with the angle.
            this.target = Auto.GetPosByAngle(this.transform.position, -this.transform.position.x, this.angle);
            this.StartCoroutine(Auto.MoveTo(this.transform, this.target, 1.5f, this.easer, null));
            if (this.fireSnd != null)
                AudioManager.instance.PlayAudio(this.fireSnd);
            if (this.glow != null)
                this.StartCoroutine(this.glow.FadeSprite(1f, 0.0f, 0.2f, 0.0f, null));
        }));
    }
}

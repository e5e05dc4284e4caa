using UnityEngine;

/// <summary>
/// Explodes this object when its trigger is entered: plays explosionSnd, then destroys it.
/// </summary>
public class DestroyOnTriggerEnter2D : MonoBehaviour
{
    public AudioSource explosionSnd;

    private void OnTriggerEnter2D(Collider2D col)
    {
        AudioManager.instance.PlayAudio(explosionSnd);
        Destroy(gameObject);
    }
}

/*
 * Keeps this sprite on defaultShader while enabled. When the player dies, it swaps in the masking
 * shader and sets _MaskPosition and _Forwards according to which side of x = 0 the object is on.
 */
using UnityEngine;

public class SetShaderByPositionOnPlayerDeath : MonoBehaviour
{
    public Shader defaultShader;
    public Shader newMaskingShader;
    private SpriteRenderer spr;

    private void Awake()
    {
        this.spr = this.GetComponent<SpriteRenderer>();
    }

    private void OnEnable()
    {
        G.i.OnPlayerDeath += this.HandleOnPlayerDeath;
        this.spr.material.shader = this.defaultShader;
    }

    private void OnDisable()
    {
        if (G.i == null)
            return;
        G.i.OnPlayerDeath -= this.HandleOnPlayerDeath;
    }

    private void HandleOnPlayerDeath()
    {
        this.spr.material.shader = this.newMaskingShader;
        this.GetComponent<Renderer>().material.SetFloat("_MaskPosition", 0.0f);
        // Right of zero sets _Forwards to 1, and at or left of zero sets it to 0, the same split
        // MoveToMid uses.
        if (this.transform.position.x > 0.0f)
            this.GetComponent<Renderer>().material.SetFloat("_Forwards", 1f);
        else
            this.GetComponent<Renderer>().material.SetFloat("_Forwards", 0.0f);
    }
}

/*
 * Turns both sprite masks off while super invincibility is active and back on when it ends. It
 * listens only while enabled.
 */
using UnityEngine;

public class SwitchShaderSuperInvincibility : MonoBehaviour
{
    public SpriteMask maskLeft;
    public SpriteMask maskRight;

    private void OnEnable()
    {
        G.i.OnSuperInvul += this.HandleOnSuperInvul;
    }

    private void OnDisable()
    {
        if (G.i == null)
            return;
        G.i.OnSuperInvul -= this.HandleOnSuperInvul;
    }

    private void Awake()
    {
    }

    /// <summary>
    /// The length argument is ignored; only the start or end flag decides the mask state.
    /// </summary>
    private void HandleOnSuperInvul(bool isStart, float length)
    {
        if (isStart)
        {
            this.maskLeft.enabled = false;
            this.maskRight.enabled = false;
        }
        else
        {
            this.maskLeft.enabled = true;
            this.maskRight.enabled = true;
        }
    }

    private void Update()
    {
    }
}

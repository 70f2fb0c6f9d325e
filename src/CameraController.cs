/*
 * Gives the camera a blurred, stronger bloom look while the game is paused and restores it
 * afterwards, in response to the Pause and UnPause events. Awake records the bloom values set on
 * the component so UnBlur can put them back, and keeps the animator off until Start pulses it. The
 * blured flag makes repeated Blur or UnBlur calls do nothing. The Slowdown methods only set an
 * animator bool.
 */
using UnityEngine;
using System.Collections;
using UnityStandardAssets.ImageEffects;

[RequireComponent(typeof(BlurOptimized))]
[RequireComponent(typeof(BloomOptimized))]
public class CameraController : MonoBehaviour
{
    BlurOptimized bl;
    bool blured = false;
    float blSize = 3;

    BloomOptimized bloom;

    float bloomThreshold = 0.5f;
    float bloomIntensity = 1f;
    float bloomSize = 2.05f;

    Animator anim;

    // Use this for initialization
    void Awake()
    {
        bl = GetComponent<BlurOptimized>();
        bl.enabled = false;
        // blSize is the full blur size that the coroutines ramp up to and down from.
        blSize = bl.blurSize;

        bloom = GetComponent<BloomOptimized>();
        bloomThreshold = bloom.threshold;
        bloomIntensity = bloom.intensity;
        bloomSize = bloom.blurSize;

        anim = GetComponent<Animator>();
        anim.enabled = false;
        anim.Stop();
    }
    IEnumerator Start()
    {
        anim.enabled = true;
        // Setting the flag and clearing it a frame later sends a single short pulse to the
        // animator.
        anim.SetBool("CameraStart", true);
        yield return null;
        anim.SetBool("CameraStart", false);
    }

    void OnEnable()
    {
        EventManager.StartListening("Pause", Blur);
        EventManager.StartListening("UnPause", UnBlur);
    }
    void OnDisable()
    {
        EventManager.StopListening("Pause", Blur);
        EventManager.StopListening("UnPause", UnBlur);
    }

    public void Blur()
    {
        if (blured)
            return;
        anim.enabled = true;
        anim.Play("BloomFlash");
        blured = true;
        bl.enabled = true;
        // The pause look uses a lower threshold and stronger, wider bloom.
        bloom.threshold = 0.2f;
        bloom.intensity = 2.5f;
        bloom.blurSize = 3.5f;
    }
    public void UnBlur()
    {
        if (!blured)
            return;
        // Stops and disables the animator that Blur started.
        anim.Stop();
        anim.enabled = false;
        blured = false;
        bl.enabled = false;
        bloom.threshold = bloomThreshold;
        bloom.intensity = bloomIntensity;
        bloom.blurSize = bloomSize;
    }

    public void SlowdownIn()
    {
        anim.SetBool("Slowdown", true);
    }
    public void SlowdownOut()
    {
        anim.SetBool("Slowdown", false);
    }

    public void SwitchBlur()
    {
        if (blured)
        {
            UnBlur();
        }
        else
        {
            Blur();
        }
    }

    IEnumerator UnBlurCoroutine()
    {
        blured = false;
        float progress = blSize;
        // Steps 0.15 per frame, so a blSize of 3 takes about 20 frames to reach 0.
        while (progress >= 0)
        {
            bl.blurSize = progress;
            yield return null;
            progress -= 0.15f;
        }
        bl.blurSize = 0;
        bl.enabled = false;
    }

    IEnumerator BlurCoroutine()
    {
        blured = true;
        bl.enabled = true;

        float progress = 0;
        while (progress <= blSize)
        {
            bl.blurSize = progress;
            yield return null;
            progress += 0.15f;
        }
        bl.blurSize = blSize;
    }
}

/*
 * Base class for trigger orbs that react to balls. Awake caches the child particle system, the
 * sprite and an audio source, adding one if missing, and then tints both visuals from color. When
 * a collider with ballTag enters, the subclass hook OnBallEnter runs first, and the sound plays
 * unless the level is paused.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Orb : MonoBehaviour
{
    public Color color = Color.white;

    public string ballTag = "Ball";    

    AudioClip sound;

    ParticleSystem ps;
    SpriteRenderer sprite;

    AudioSource audioSource;

    protected void Awake()
    {		
        // Awake is protected so subclasses can call it as base.Awake after setting color.
        ps = GetComponentInChildren<ParticleSystem>();
        sprite = GetComponent<SpriteRenderer>();
        audioSource = gameObject.GetComponent<AudioSource>();
        if (!audioSource)
        {
            audioSource = gameObject.AddComponent<AudioSource>();
        }        
        sound = Resources.Load("Sounds/woof") as AudioClip;      
        
        UpdateColors();		
    }

    protected void UpdateColors()
    {
        var ppsColor = color;
        ppsColor.a = 0.2f;
        // Particles get the color at 0.2 alpha and the sprite at 0.7, whatever alpha color itself
        // has.
        ps.startColor = ppsColor;
        ppsColor.a = 0.7f;
        sprite.color = ppsColor;
    }

    void Update()
    {
        // Because the sprite holds 0.7 alpha, this is true whenever color's alpha differs from
        // 0.7; it also picks up color edits in edit mode.
        if (sprite.color != color)
        {
            UpdateColors();
        }
    }

    void OnTriggerEnter2D(Collider2D c)
    {
        if (c.gameObject.CompareTag(ballTag))
        {
            OnBallEnter(c.gameObject.GetComponent<Ball>());

            if (sound && !MonoBehaviourSingleton<LevelManager>.Instance.IsPaused())
            {
                audioSource.PlayOneShot(sound);
            }
        }

    }

    protected virtual void OnBallEnter(Ball b)
    {

    }
}

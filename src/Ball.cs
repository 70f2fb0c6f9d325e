/*
 * A pooled ball that resets its physics, colour and effects each time it is enabled, fades toward
 * a target colour every frame, and switches off when it enters a trigger with destroyTag whose
 * DestroyBall colour differs from its own. Awake caches its components and the body's starting
 * mass, gravity and drag, so SetDefaultPhysics can restore them after the setters change them.
 * SetColor stores a target colour, and UpdateColor lerps the sprite, trail and particles toward
 * it; the immediate flag applies the colour at once. Disable turns off the collider and gravity,
 * then a coroutine fades alpha to zero and deactivates the object for reuse.
 */
using UnityEngine;
using System.Collections;

public class Ball : MonoBehaviour
{
    public Color defaultColor;
    public string destroyTag = "DestroyBall";

    /// <summary>
    /// This is the colour the ball is moving toward and the value GetColor returns, so colour
    /// checks compare against the target and not the sprite's mid-fade colour.
    /// </summary>
    Color targetColor = new Color(0, 0, 0, 0);

    public GameObject shockWave;

    Rigidbody2D rb;
    TrailRenderer trailRenderer;
    SpriteRenderer spriteRenderer;
    ParticleSystem particles;

    Collider2D circleCollider;

    float defaultLinearDrag;

    public float ChangeColorSpeed = 1.0f;

    /// <summary>
    /// Speed per axis above which continuous collision detection is used.
    /// </summary>
    public int velocityToChangeCollisionMode = 5;

	// Use this for initialization
	void Awake () {
        trailRenderer = GetComponent<TrailRenderer>();
        spriteRenderer = GetComponent<SpriteRenderer>();
        rb = GetComponent<Rigidbody2D>();
        particles = GetComponentInChildren<ParticleSystem>();
        circleCollider = GetComponent<CircleCollider2D>();

        // The defaults are read from the Rigidbody2D here, which replaces the 1f values given
        // where the fields are declared.
        defaultLinearDrag = rb.drag;

        defaultMass = rb.mass;
        defaultGravity = rb.gravityScale;
	}

    /// <summary>
    /// While this is true, Update keeps the child particle system playing.
    /// </summary>
    private bool m_stared = false;
    public bool Stared
    {
        get
        {
            return m_stared;
        }
        set
        {
            m_stared = value;
        }
    }

    void OnEnable()
    {
        if (trailRenderer)
        {
            // Clears the trail from the ball's previous use, so a reused ball does not draw a
            // streak from its old position.
            trailRenderer.Clear();
        }
        SetDefaultPhysics();

        SetDefaultColor();

        Stared = false;
        particles.Pause();
        particles.transform.localPosition = Vector3.zero;
        circleCollider.enabled = true;
        // Stops a DisableCoroutine that may still be running from the previous use.
        StopAllCoroutines();
    }

	// Update is called once per frame
	void Update () {
        ChangeCollisionType();
        UpdateColor();
        if (Stared)
        {
            if (!particles.isPlaying)
            {
                particles.Play();
            }
        }
	}

    void ChangeCollisionType()
    {
        // Continuous detection is used when either axis is beyond plus or minus
        // velocityToChangeCollisionMode. With 5, a velocity of (0, -6) is continuous and (4, 4)
        // stays discrete.
        if (rb.velocity.x > velocityToChangeCollisionMode || rb.velocity.x < -1 * velocityToChangeCollisionMode || rb.velocity.y > velocityToChangeCollisionMode || rb.velocity.y < -1 * velocityToChangeCollisionMode)
        {
            rb.collisionDetectionMode = CollisionDetectionMode2D.Continuous;
        }
        else
        {
            rb.collisionDetectionMode = CollisionDetectionMode2D.Discrete;
        }
    }

    float defaultMass = 1f, defaultGravity = 1f;

    public void SetDefaultPhysics()
    {
        rb.mass = defaultMass;
        rb.gravityScale = defaultGravity;
        rb.drag = defaultLinearDrag;
    }

    public void SetMass(float mass)
    {
        rb.mass = mass;
    }

    public void SetGravity(float gravity)
    {
        rb.gravityScale = gravity;
    }

    public void SetLinearDrag(float drag)
    {
        rb.drag = drag;
    }

    public void SetDefaultMass()
    {
        rb.mass = defaultMass;
    }

    public void SetDefaultDrag()
    {
        rb.drag = defaultLinearDrag;
    }

    public void SetDefultGravity()
    {
        rb.gravityScale = defaultGravity;
    }

    public float GetGravity()
    {
        return rb.gravityScale;
    }

    public float GetDefaultGravity()
    {
        return defaultGravity;
    }

    public Rigidbody2D GetRigidbody()
    {
        return rb;
    }

    public void SetDefaultColor()
    {
        SetColor(defaultColor, true);
    }

    /// <summary>
    /// Without immediately, only the target changes, and UpdateColor fades toward it over the
    /// following frames.
    /// </summary>
    public void SetColor(Color c, bool immediately = false)
    {
        if (!spriteRenderer)
            return;
        targetColor = c;

        if (immediately)
        {
            SetTrailColor(c);
            SetParticlesColor(c);
            spriteRenderer.color = c;
        }
    }

    void SetTrailColor(Color c)
    {
        // The trail gets 1% of the ball's alpha; for example, alpha 1 gives 0.01.
        c.a = c.a * 0.01f;
        trailRenderer.material.SetColor("_TintColor", c);
    }

    void SetParticlesColor(Color c)
    {
        if (particles != null)
        {
            // The particles get 20% of the alpha; for example, alpha 1 gives 0.2.
            c.a = c.a * 0.2f;
            particles.startColor = c;
        }
    }

    public Color GetColor()
    {
        return targetColor;
    }

    void UpdateColor()
    {
        if (!spriteRenderer)
            return;

        if (spriteRenderer.color != targetColor)
        {
            // Each frame moves deltaTime times ChangeColorSpeed of the remaining gap. At 60 fps
            // with speed 1, that is about 1/60 of the difference per frame, so the colour
            // approaches the target gradually.
            Color c = Color.Lerp(spriteRenderer.color, targetColor, Time.deltaTime * ChangeColorSpeed);
            spriteRenderer.color = c;
            SetTrailColor(c);
            SetParticlesColor(c);
        }
    }

    void OnTriggerEnter2D(Collider2D c)
    {
        if (c.gameObject.CompareTag("Bucket"))
        {
            // Every bucket hit spawns a shockwave with a random scale from 0.3 to 0.7, before the
            // full and colour check runs.
            float scale = UnityEngine.Random.Range(0.3f, 0.7f);
            ShockWavePool.Spawn(transform.position, scale);
            Bucket b = c.GetComponent<Bucket>();
            // A full bucket, or one of another colour, returns here before the Orb and destroyTag
            // checks below.
            if (b.IsFull || b.color != GetColor())
                return;
        }

        if (c.gameObject.CompareTag("Orb"))
        {
            // The shockwave comes from the pool, but it is only spawned when this field is
            // assigned.
            if (shockWave)
            { 
                float scale = 0.2f;
                ShockWavePool.Spawn(transform.position, scale);
            }
        }
        // Both tags are upper-cased, so the comparison ignores case.
        if (c.gameObject.tag.ToUpper() == destroyTag.ToUpper())
        {
            DestroyBall db = c.gameObject.GetComponent<DestroyBall>();

            // A DestroyBall with matching RGB leaves the ball alive. Alpha is ignored, so a ball
            // that is fading still matches.
            if (db != null && db.color.r == targetColor.r && db.color.g == targetColor.g && db.color.b == targetColor.b)
                return;

            Disable();
            return;
        }
    }

    void OnCollisionEnter2D(Collision2D c)
    {
    }

    public void Disable(float fadeSpeed)
    {
        // The collider is off and gravity is zero, so the fading ball no longer hits anything or
        // falls.
        circleCollider.enabled = false;
        rb.gravityScale = 0;
        particles.Stop();
        StartCoroutine(DisableCoroutine(fadeSpeed));
        return;
    }
    public void Disable()
    {
        Disable(80f);
    }

    IEnumerator DisableCoroutine(float fadeSpeed)
    {
        Color c = GetColor();
        float a = c.a;
        // Alpha drops by 0.1 × deltaTime × fadeSpeed each frame. With 80 at 60 fps that is about
        // 0.133 per frame, so full alpha is gone in about 8 frames.
        while (a >= 0f)
        {
            c.a = a;
            SetColor(c, true);
            yield return null;
            a -= 0.1f * Time.deltaTime * fadeSpeed;
        }
        c.a = 0;
        SetColor(c, true);
        // Deactivating the ball returns it to the pool, where AddBall picks inactive balls.
        gameObject.SetActive(false);
    }
}

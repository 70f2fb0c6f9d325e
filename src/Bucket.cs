/*
 * A bucket that counts balls of its own colour inside its trigger and tells LevelManager when it
 * fills or when enough starred balls fill it. Counts go up on trigger enter and down on exit while
 * the bucket is not full. Update compares the counts with numberOfBalls and sets IsFull and
 * IsStared, whose setters call OnBecameFull and Stared only on a change from false to true. Start
 * registers the bucket with LevelManager, and the RestartLevel event clears the counts and flags.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Bucket : MonoBehaviour {

    SpriteRenderer spriteRenderer;
    TextMesh textCounter;
    ParticleSystem particles;
    AudioSource audioSound;
    public Color color = Color.white;

    public int numberOfBalls = 20;

    private bool m_isFull = false;
    /// <summary>
    /// OnBecameFull runs only on a change from false to true; setting false calls nothing.
    /// </summary>
    public bool IsFull{
        get
        {
            return m_isFull;
        }
        set
        {
            if(!m_isFull && value)
            {
                OnBecameFull();
            }
            m_isFull = value;
        }
    }

    public bool mayBeStared = true;
    public int fullStaredBucketBonus = 5;
    private bool m_isStared = false;
    /// <summary>
    /// Stared() runs only on a change from false to true, and only when mayBeStared is set.
    /// </summary>
    private bool IsStared
    {
        get
        {
            return m_isStared;
        }
        set
        {
            if(!m_isStared && value && mayBeStared)
            {
                Stared();
            }
            m_isStared = value;
        }
    }
    int ballsCount = 0;
    int staredBallsCount = 0;

    /// <summary>
    /// The setter reports the difference, plus or minus 1, to LevelManager, so the level total also
    /// falls when a starred ball leaves.
    /// </summary>
    private int StaredBallsCount
    {
        get
        {
            return staredBallsCount;
        }
        set
        {
            LevelManager.AddStaredBall(value - staredBallsCount);
            staredBallsCount = value;
        }
    }

    public float colorChange = 1.0f;

    void Awake()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        textCounter = GetComponentInChildren<TextMesh>();
        particles = GetComponent<ParticleSystem>();
        audioSound = GetComponent<AudioSource>();
    }

    public AudioClip fullBucket;
    public AudioClip fullStaredBucket;
    public AudioClip onBallCollider;
    public AudioClip onBallEnter;

	// Use this for initialization
	void Start () {

        LevelManager.AddBucket();
        if(mayBeStared)
        {
            // Registers the starred total this bucket can give; for example, 20 balls plus a bonus
            // of 5 gives 25.
            LevelManager.AddStaredBucket(numberOfBalls + fullStaredBucketBonus);
        }

        UpdateColors();
	}

    void UpdateColors(bool force = true)
    {
        if(force)
        {
            spriteRenderer.color = color;
        }
        else
        {
            // When not forced, the sprite lerps toward color by deltaTime × colorChange each call.
            spriteRenderer.color = Color.Lerp(spriteRenderer.color, color, Time.deltaTime * colorChange);
        }
        if (textCounter)
        {
            Color c = color;
            c.a = 0.15f;
            textCounter.color = c;
        }
        if (particles)
        {
            Color c = color;
            c.a = 0.5f;
            particles.startColor = c;
        }
    }

    void OnEnable()
    {
        EventManager.StartListening("RestartLevel", OnRestartLevel);
    }
    void OnDisable()
    {
        EventManager.StopListening("RestartLevel", OnRestartLevel);
    }
    void OnRestartLevel()
    {
        IsFull = false;
        IsStared = false;
        ballsCount = 0;
        // The field is set directly, so this reset is not reported to LevelManager.
        staredBallsCount = 0;
        if (particles.isPlaying)
        {
            particles.Clear();
            particles.Stop();
        }
    }
	
	// Update is called once per frame
	void Update () {
	    if(ballsCount >= numberOfBalls)
        {
            // The starred state needs the starred count itself to reach numberOfBalls; for
            // example, 20 of 20 with numberOfBalls 20.
            if(staredBallsCount >= numberOfBalls)
            {
                IsStared = true;
            }
            IsFull = true;
        }
        // The counter shows the balls still needed, clamped at 0; for example, 22 counted with 20
        // required shows 0.
        int balls = numberOfBalls - ballsCount;
        if (balls < 0) balls = 0;

        // The text is only rewritten when the number changes.
        if (textCounter && textCounter.text!=balls.ToString())
        {
            textCounter.text = balls.ToString();
        }

        if (spriteRenderer.color != color)
        {
            UpdateColors(false);
        }
	}

    void OnBecameFull()
    {
        LevelManager.BucketFull();
        audioSound.PlayOneShot(fullBucket);
    }
    void Stared()
    {
        LevelManager.AddStaredBall(fullStaredBucketBonus);
        particles.Play();
        audioSound.PlayOneShot(fullStaredBucket);
    }

    void OnTriggerEnter2D(Collider2D c)
    {
        if(c.gameObject.CompareTag("Ball"))
        {
            Ball b = c.GetComponent<Ball>();
            if (b.GetColor() == color && !IsFull)
            {
                // Adding the colour to itself doubles each channel as a flash. Update then lerps
                // it back because it now differs from color.
                spriteRenderer.color += spriteRenderer.color;
                ballsCount++;
                if(b.Stared)
                {
                    StaredBallsCount++;
                }
            }
            // The hit sound plays for any ball, matching or not, unless the level is paused.
            if(!MonoBehaviourSingleton<LevelManager>.Instance.IsPaused())
                audioSound.PlayOneShot(onBallCollider);
        }
    }

    void OnTriggerExit2D(Collider2D c)
    {
        if (c.gameObject.CompareTag("Ball"))
        {
            Ball b = c.GetComponent<Ball>();
            // Counts only drop while the bucket is not full, so once full it stays full even when
            // balls leave.
            if (b.GetColor() == color && !IsFull)
            {
                ballsCount--;
                if(b.Stared)
                {
                    StaredBallsCount--;
                }
            }
        }
    }
}

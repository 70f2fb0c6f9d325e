/*
 * Animates a fill bar toward the level completion percentage from LevelManager and triggers the
 * end-of-level sequence. Each frame the fill drops straight to the target when above it and
 * otherwise rises by 0.3 per second. One effect plays once past 70% fill and another once at full
 * completion. When the fill has reached the target and the level is complete, a coroutine waits,
 * pauses play and fires FinishLevel. OnRestartLevel resets all of this state and cancels that
 * coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(UnityEngine.UI.Image))]
public class ProgressBar : MonoBehaviour
{
    public Image progressLine;

    public ParticleSystem ps70;
    public FinishParticles ps100;

    private bool ps70Played = false;
    private bool ps100Played = false;

    private bool levelFinished = false;

    private Color defaultColor;

    void Awake()
    {
        defaultColor = progressLine.color;        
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
        ps70.Stop();
        ps70.Clear();

        ps70Played = false;
        ps100.Stop();
        ps100Played = false;
        levelFinished = false;

        progressLine.fillAmount = 0f;
        progressLine.color = defaultColor;

        // Cancels a pending DoFinishLevel, so a restart never fires FinishLevel for the previous
        // attempt.
        StopAllCoroutines();
    }

    void Start()
    {        
        // Runs the same reset at start so each level begins with an empty bar.
        OnRestartLevel();
    }

    void Update()
    {
        var p = MonoBehaviourSingleton<LevelManager>.Instance.CalcCompletePercentage();

        if (progressLine.fillAmount > p)
        {
            progressLine.fillAmount = p;
        } else if (progressLine.fillAmount < p)
        {
            // Rising at 0.3 per second, an empty bar takes about 3.3 seconds to fill; any
            // overshoot is cut back to p on the next frame.
            progressLine.fillAmount += Time.deltaTime * 0.3f;
        }

        if (p > 1f)
        {
            p = 1f;
        }

        if (progressLine.fillAmount > 0.7f && !ps70.isPlaying && !ps70Played)
        {
            ps70.Play();
            ps70Played = true;
        }

        if (p >= 1f && !ps100.isPlaying && !ps100Played)
        {
            ps100.Play();
            ps100Played = true;
        }

        // Exact equality is reached through that cut back to p; CompleteLevel only becomes
        // non-zero after LevelManager.FinishLevel.
        if (progressLine.fillAmount == p && MonoBehaviourSingleton<LevelManager>.Instance.CompleteLevel > 0 && !levelFinished)
        {
            if (p < 1f)
            {
                // A partial score ends after 0.5 seconds and a full one after 2, which leaves time
                // for the full-completion effect.
                StartCoroutine(DoFinishLevel(0.5f));
            } else
            {
                StartCoroutine(DoFinishLevel(2f));
            }
            levelFinished = true;
        }
    }

    IEnumerator DoFinishLevel(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        // Waits out any pause so the finish does not fire while the player is in a menu, since
        // PauseGame would ignore the call then.
        while(MonoBehaviourSingleton<LevelManager>.Instance.IsPaused())
        {
            yield return null;
        }

        // Slows play to a time scale of 0.03 rather than stopping it.
        MonoBehaviourSingleton<LevelManager>.Instance.PauseGame(0.03f);        

        EventManager.TriggerEvent("FinishLevel");

        MonoBehaviourSingleton<AdController>.Instance.ShowBanner();
    }
}

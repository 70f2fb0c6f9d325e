/*
 * Tracks one level's progress and the global play state as a singleton that outlives scene loads.
 * Buckets register through AddBucket and report BucketFull, and once every registered bucket is
 * full, FinishLevel turns the ratio of staredBucketsBall to totalStaredBucketsBalls into a score
 * of 1 to 3 stars and stores it in PlayerPrefs under the scene name. Pausing, slowdown and resets
 * all set Time.timeScale, and other components hear about them through the Pause, UnPause,
 * InGameMenu, RestartLevel and ExitLevel events. Reset clears the counters on enable and on each
 * load of a scene whose name contains "level".
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class LevelManager : MonoBehaviourSingleton<LevelManager>
{
    /// <summary>
    /// Base play speed; Slowdown and UnpauseGame divide it by the current slowdown factor, and
    /// Reset restores it as is.
    /// </summary>
    public float defaultTimeScale = 0.65f;
    private float slowdown = 1f;

    private int totalBuckets;
    private int fullBuckets;
    private int totalStaredBucketsBalls;
    private int staredBucketsBall;
    private bool paused;
    private int completeLevel = 0;
    public int CompleteLevel { get {return completeLevel; } }

    public bool slowdownBonusAdded = false;

    void Awake()
    {          
        Application.targetFrameRate = 60;
        Input.multiTouchEnabled = false;

        SceneManager.sceneLoaded += OnLevelLoaded;
    }
    /// <summary>
    /// Static, so the count survives scene reloads; RestartLevel raises it, and OnLevelLoaded shows
    /// an interstitial and zeroes it once it reaches 8 while ads are allowed.
    /// </summary>
    private static int totalRestarts = 0;

    void OnLevelLoaded(Scene s, LoadSceneMode m)
    {        
        if (InGame())
        {
            Reset();
            if (MonoBehaviourSingleton<AdController>.Instance.allowAD && totalRestarts>=8)
            {
                Debug.Log("Interstitial");
                MonoBehaviourSingleton<AdController>.Instance.ShowInterstitial();
                totalRestarts = 0;
            }
        }
    }

    void OnEnable()
    {
        Reset();
        MonoBehaviourSingleton<AdController>.Instance.HideBanner();
    }

    /// <summary>
    /// Sending the app to the background during a level opens the paused in-game menu.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus && InGame())
        {
            DoInGameMenu();
        }
    }

    public void Slowdown(float value)
    {
        slowdown = value;

        // Larger values slow play down; for example, a value of 2 with the default of 0.65 gives a
        // time scale of 0.325.
        Time.timeScale = defaultTimeScale / slowdown;
    }

    public void UnSlowdown()
    {
        // Returns early when no slowdown is active, so the current time scale, such as a paused
        // one, is left as it is.
        if (slowdown == 1f)
        {
            return;
        }

        slowdown = 1f;

        Time.timeScale = defaultTimeScale;
    }

    public static void AddBucket()
    {
        Instance.totalBuckets++;
    }

    public static void AddStaredBucket(int count)
    {
        Instance.totalStaredBucketsBalls += count;
    }

    public static void AddStaredBall()
    {
        Instance.staredBucketsBall++;
    }

    public static void AddStaredBall(int count)
    {
        Instance.staredBucketsBall += count;
    }

    public static void BucketFull()
    {
        Instance.fullBuckets++;

        // Uses equality, so the level finishes exactly once, when the last registered bucket
        // reports in.
        if (Instance.fullBuckets == Instance.totalBuckets)
        {
            Instance.FinishLevel();
        }
    }

    void FinishLevel()
    {
        completeLevel = CalcComplete();        

        var starsCount = PlayerPrefs.GetInt(SceneManager.GetActiveScene().name, 0);
        // Only an improved score is saved, so replaying a level never lowers its stored stars and
        // cannot grant the bonus twice.
        if (completeLevel > starsCount)
        {
            PlayerPrefs.SetInt(SceneManager.GetActiveScene().name, completeLevel);

            // Reaching three stars for the first time adds one slowdown consumable;
            // slowdownBonusAdded lets other code see that this happened.
            if (completeLevel == 3)
            {
                Purchaser.SetBoughtConsumable(Purchaser.kProductIDSlowdown, Purchaser.GetConsumableCount(Purchaser.kProductIDSlowdown) + 1);
                slowdownBonusAdded = true;
            }
        }

        Debug.Log("Level Complete " + completeLevel);
    }

    public static void Reset()
    {
        Time.timeScale = Instance.defaultTimeScale;

        Instance.fullBuckets = 0;
        Instance.staredBucketsBall = 0;
        Instance.totalStaredBucketsBalls = 0;
        Instance.totalBuckets = 0;
        Instance.completeLevel = 0;
        Instance.slowdown = 1f;
        Instance.slowdownBonusAdded = false;

        // Leaving pause here fires UnPause and hides the banner before the ball and shock-wave
        // pools are cleared.
        if (Instance.IsPaused())
        {
            Instance.UnpauseGame();
        }

        BallsPool.OnRestartLevel();
        ShockWavePool.ClearAll();
    }

    void OnChangeLevel()
    {
        Reset();
    }

    public float CalcCompletePercentage()
    {
        // A level with no starred capacity counts as fully complete, which gives it three stars.
        if (Instance.totalStaredBucketsBalls == 0)
        {
            return 1f;
        }

        return (float)Instance.staredBucketsBall / Instance.totalStaredBucketsBalls;
    }

    public int CalcComplete()
    {
        float p = CalcCompletePercentage();

        // Examples: 10 of 10 gives 3 stars, 7 of 10 (0.7) gives 2, and 6 of 10 gives 1.
        if (p >= 1f)
        {
            return 3;
        }
        
        if (p >= 0.7f)
        {
            return 2;
        }

        return 1;        
    }

    public void SwitchPause()
    {
        if (paused)
        {
            UnpauseGame();
        } else
        {
            PauseGame();
            MonoBehaviourSingleton<AdController>.Instance.ShowBanner();
        }
    }

    public void RestartLevel()
    {
        Reset();

        EventManager.TriggerEvent("RestartLevel");

        SceneManager.LoadScene(SceneManager.GetActiveScene().name);

        totalRestarts++;
    }

    public void PauseGame()
    {
        // Pausing uses a small non-zero time scale rather than 0, so scaled time still advances
        // very slowly.
        PauseGame(0.005f);
    }

    public void PauseGame(float timeScale)
    {
        if (Instance.paused)
        {
            return;
        }

        Instance.paused = true;

        Time.timeScale = timeScale;

        EventManager.TriggerEvent("Pause");
    }

    public void UnpauseGame()
    {
        if (!paused)
        {
            return;
        }

        MonoBehaviourSingleton<AdController>.Instance.HideBanner();

        paused = false;

        // Restores the time scale through the slowdown factor, so a slowdown that was active
        // before the pause carries on afterwards.
        Time.timeScale = defaultTimeScale / slowdown;

        EventManager.TriggerEvent("UnPause");
    }

    public bool IsPaused()
    {
        return paused;
    }

    public void ExitLevel()
    {
        EventManager.TriggerEvent("ExitLevel");

        BallsPool.OnExitLevel();
        ShockWavePool.ClearAll();

        UnpauseGame();
    }

    public void DoInGameMenu()
    {
        if (paused)
        {
            return;
        }

        PauseGame();
        EventManager.TriggerEvent("InGameMenu"); 
        MonoBehaviourSingleton<AdController>.Instance.ShowBanner();
    }

    public bool InGame()
    {
        // Matches any scene whose name contains "level" in any letter case, for example "Level5".
        return SceneManager.GetActiveScene().name.ToLower().Contains("level");
    }

    void OnApplicationQuit()
    {        
    }
}

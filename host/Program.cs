using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// The start: does the engine host's part. Builds the scenes, loads the menu, then runs the
/// commands read from standard input, one a line.
/// </summary>
public static class Program
{
    public const float Frame = 1f / 60f;
    static int ballNumber;

    public static void Main(string[] args)
    {
        if (args.Length > 0)
        {
            Application.platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), args[0], true);
        }
        Start();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            Run(line);
        }
        if (!Engine.quit) Application.Quit();
    }

    public static void Start()
    {
        ballNumber = 0;
        Scenes.Register();
        SceneManager.LoadScene("menu");
        Engine.Step(Frame);
        Engine.Step(Frame);
    }

    /// <summary>
    /// One command; an unknown command or name prints an error and nothing else happens.
    /// </summary>
    public static void Run(string line)
    {
        var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (w.Length == 0 ? "" : w[0])
            {
                case "": break;
                case "frames":
                    for (int i = int.Parse(w[1]); i > 0; i--) Engine.Step(Frame);
                    break;
                case "mouse": Input.mousePosition = new Vector3(Number(w[1]), Number(w[2])); break;
                case "down": Input.mouseButton0 = true; break;
                case "up": Input.mouseButton0 = false; break;
                case "swipe":
                    Input.touches.Add(new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(Number(w[1]), 0f) });
                    Engine.Step(Frame);
                    Input.touches.Clear();
                    break;
                case "click": Click(Find(w[1]).GetComponent<Button>(), w[1]); break;
                case "toggle":
                    var toggle = Find(w[1]).GetComponent<Toggle>();
                    if (!toggle) throw new ArgumentException(w[1] + " is no toggle");
                    toggle.isOn = !toggle.isOn;
                    break;
                case "ball":
                    var ball = BallsPool.AddBall();
                    if (ball) ball.transform.position = new Vector3(Number(w[1]), Number(w[2]));
                    if (ball && w.Length > 3) ball.GetRigidbody().velocity = new Vector2(Number(w[3]), Number(w[4]));
                    Console.WriteLine(ball ? NameBalls(ball) : "no ball: the pool is full");
                    break;
                case "enter": Engine.Trigger(Find(w[1]), Find(w[2]), "OnTriggerEnter2D"); break;
                case "exit": Engine.Trigger(Find(w[1]), Find(w[2]), "OnTriggerExit2D"); break;
                case "hit": Engine.Collide(Find(w[1]), Find(w[2])); break;
                case "background": Engine.SendAll("OnApplicationPause", true); break;
                case "show": Show(); break;
                case "prefs":
                    foreach (var pref in PlayerPrefs.All) Console.WriteLine(pref.Key + " = " + pref.Value);
                    break;
                case "quit": Application.Quit(); break;
                default: throw new ArgumentException("unknown command " + w[0]);
            }
        }
        catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
        {
            Console.WriteLine("error: " + e.Message);
        }
        NameBalls(null);
    }

    static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    static IEnumerable<GameObject> Loaded()
    {
        return UnityEngine.Object.FindObjectsOfType(typeof(Transform)).Select(t => ((Transform)t).gameObject);
    }

    static GameObject Find(string name)
    {
        var go = Loaded().FirstOrDefault(g => g.name == name);
        if (!go) throw new ArgumentException("no object " + name);
        return go;
    }

    /// <summary>
    /// Gives new balls, the pool's and the splitter's, names of their own; returns the given one's.
    /// </summary>
    static string NameBalls(Ball ball)
    {
        foreach (var go in Loaded().Where(g => g.name.EndsWith("(Clone)") && g.GetComponent<Ball>()))
        {
            go.name = "Ball" + ++ballNumber;
        }
        return ball ? ball.name : null;
    }

    /// <summary>
    /// A button takes clicks while it and every CanvasGroup above it are interactable and no Canvas
    /// above it is off.
    /// </summary>
    static bool Interactable(Button button)
    {
        for (var t = button.transform; t; t = t.parent)
        {
            var group = t.GetComponent<CanvasGroup>();
            if (group && !group.interactable) return false;
            var canvas = t.GetComponent<Canvas>();
            if (canvas && !canvas.enabled) return false;
        }
        return button.interactable;
    }

    static void Click(Button button, string name)
    {
        if (!button) throw new ArgumentException(name + " is no button");
        if (Interactable(button)) button.onClick.Invoke();
        else Console.WriteLine(name + " is not interactable");
    }

    /// <summary>
    /// Prints the loaded objects, children under their parents, with what they display.
    /// </summary>
    static void Show()
    {
        Console.WriteLine("scene " + SceneManager.GetActiveScene().name + ", time scale " + Time.timeScale.ToString("0.###"));
        foreach (var go in Loaded().Where(g => !g.transform.parent)) Show(go, "  ");
    }

    static void Show(GameObject go, string indent)
    {
        var d = new List<string>();
        var canvas = go.GetComponent<Canvas>();
        if (canvas) d.Add(canvas.enabled ? "canvas on" : "canvas off");
        var group = go.GetComponent<CanvasGroup>();
        if (group) d.Add("alpha " + group.alpha.ToString("0.##"));
        var button = go.GetComponent<Button>();
        if (button) d.Add(Interactable(button) ? "button" : "button locked");
        var toggle = go.GetComponent<Toggle>();
        if (toggle) d.Add(toggle.isOn ? "toggle on" : "toggle off");
        var text = go.GetComponent<Text>();
        if (text && text.text != "") d.Add("\"" + text.text + "\"");
        var textMesh = go.GetComponent<TextMesh>();
        if (textMesh) d.Add("\"" + textMesh.text + "\"");
        var image = go.GetComponent<Image>();
        if (image) d.Add("fill " + image.fillAmount.ToString("0.##"));
        var levelButton = go.GetComponent<LevelLoadButton>();
        if (levelButton) d.Add(new[] { levelButton.star1, levelButton.star2, levelButton.star3 }.Count(s => s.gameObject.activeSelf) + " stars");
        var bucket = go.GetComponent<Bucket>();
        if (bucket) d.Add(bucket.IsFull ? "full" : "bucket " + bucket.color);
        var ball = go.GetComponent<Ball>();
        if (ball) d.Add(go.GetComponent<SpriteRenderer>().color + (ball.Stared ? " starred" : "") + " at " + (Vector2)go.transform.position + ", gravity " + ball.GetGravity());
        if (ball) d.Add("velocity " + ball.GetRigidbody().velocity + (ball.GetRigidbody().collisionDetectionMode == CollisionDetectionMode2D.Continuous ? ", continuous" : ""));
        var particles = go.GetComponent<ParticleSystem>();
        if (particles && particles.isPlaying) d.Add("particles");
        var line = go.GetComponent<LineRenderer>();
        if (line && line.positions.Length > 0) d.Add("line of " + line.positions.Length + " points");
        var editor = go.GetComponent<LineEditor>();
        if (editor) d.Add("length " + editor.GetTotalLength().ToString("0.##"));
        var animator = go.GetComponent<Animator>();
        if (animator && animator.GetInteger("Stars") > 0) d.Add("stars " + animator.GetInteger("Stars"));
        if (animator && animator.GetBool("Slowdown")) d.Add("slowed");
        var blur = go.GetComponent<BlurOptimized>();
        if (blur && blur.enabled) d.Add("blurred");
        var sound = go.GetComponent<AudioSource>();
        if (sound && sound.isPlaying && sound.lastPlayed) d.Add("sound " + sound.lastPlayed.name);
        if (go.GetComponent<RotateOnSwipe>()) d.Add("turned " + go.transform.eulerAngles.y);
        if (d.Count > 0) Console.WriteLine(indent + go.name + ": " + string.Join(", ", d));
        foreach (Transform child in go.transform)
        {
            if (child.gameObject.activeSelf) Show(child.gameObject, indent + "  ");
        }
    }
}

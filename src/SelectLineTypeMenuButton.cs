/*
 * Lets a menu button choose the line type used by LineEditor and locks it until enough stars are
 * earned. A click stores the type in PlayerPrefs under "lineType". At Start the button sums the
 * stars saved for each level in LevelList, under the same level-name keys that LevelManager
 * writes, and, if the total is below RequireStarsCount, disables itself and shows the required
 * count.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class SelectLineTypeMenuButton : MonoBehaviour
{
    public int RequireStarsCount;
    public LineEditor.DrawLineType type;
    public GameObject requireStartCountInfo;
    public Text requireStartCountText;

    private int countStars = 0;

    private Button button;

    void Awake()
    {
        button = GetComponent<Button>();
        button.onClick.AddListener(OnClick);
    }

    void OnClick()
    {
        PlayerPrefs.SetInt("lineType", (int)type);
    }

	// Use this for initialization
	void Start ()
    {
        // Counted once at Start, so stars earned while this menu is open do not unlock the button.
        countStars = CountStars();

        // Example: with RequireStarsCount 10 and 7 stars saved, the button is disabled and shows
        // "10".
        if (countStars < RequireStarsCount)
        {
            button.interactable = false;
            requireStartCountText.text = RequireStarsCount.ToString();
            requireStartCountInfo.gameObject.SetActive(true);            
        }
	}

    void Enable()
    {
        
    }

	// Update is called once per frame
	void Update ()
    {
		
	}

    int CountStars()
    {
        var starsCount = 0;
        foreach(var levelName in MonoBehaviourSingleton<LevelList>.Instance.Levels)
        {
            // Levels with no saved score count as 0.
            starsCount += PlayerPrefs.GetInt(levelName, 0);
        }

        return starsCount;
    }
}

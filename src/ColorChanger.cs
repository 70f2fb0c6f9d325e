using UnityEngine;
/**
 * Класс перекраски шарика. При наступании на орб шарик двумя способами изменяет свой цвет:
 * 
 * - true, цвет выбирается строга из двух
 * - false, всегда первый цвет
 * 
 * При наступании на орб, в нём отображается цвет, которые "хочет установить" шарику наступивший.
 */ 
public class ColorChanger : Orb
{
    // переключать цвета или нет
    public bool switchColor = false;
    // в переключённом стостянии
    private bool switchedColor = false;
    // первый цвет для переключения
    public Color firstColor = Color.white;
    // второй цвет для переключения
    public Color secondColor = Color.white;

    void Awake()
    {
        // color must be set before base.Awake, which pushes it to the sprite and particles.
        color = firstColor;
        base.Awake();
    }

    void OnEnable()
    {
        EventManager.StartListening("RestartLevel", OnRestartLevel);
    }

    void OnDisable()
    {
        EventManager.StopListening("RestartLevel", OnRestartLevel);
    }

    /// <summary>
    /// Every attempt starts again from the first colour.
    /// </summary>
    void OnRestartLevel()
    {
        switchedColor = false;
        color = firstColor;
        UpdateColors();
    }

    protected override void OnBallEnter(Ball b)
    {
        // The ball gets the colour shown before this toggle. With switchColor on, the next ball
        // gets the other colour.
        b.SetColor(switchedColor ? secondColor : firstColor);

        if (switchColor)
        {
            switchedColor = !switchedColor;

            if(switchedColor)
            {
                color = secondColor;
            } else
            {
                color = firstColor;
            }

            UpdateColors();
        }
    }
}

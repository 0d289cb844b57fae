// Stand-in for the NGUI toolkit: a small working replacement of the widgets the game scripts use.
using UnityEngine;

/// <summary>A text label.</summary>
public class UILabel : MonoBehaviour
{
    public string text = string.Empty;
    public Color color = Color.white;
}

/// <summary>A sprite; fillAmount is the filled share of a filled sprite, from 0 to 1.</summary>
public class UISprite : MonoBehaviour
{
    public float fillAmount = 1f;
    public Color color = Color.white;
}

/// <summary>A button; a tap runs the event the scene gives it, unless the button is disabled.</summary>
public class UIButton : MonoBehaviour
{
    public bool isEnabled = true;
    public System.Action onClick;

    void OnClick()
    {
        if (isEnabled && onClick != null) onClick();
    }
}

/// <summary>Does nothing here; the game only switches it on.</summary>
public class TypewriterEffect : MonoBehaviour
{
}

public static class NGUITools
{
    /// <summary>A random whole number from min to max, both included.</summary>
    public static int RandomRange(int min, int max)
    {
        if (min >= max) return min;
        return Random.Range(min, max + 1);
    }
}

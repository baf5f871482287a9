// Stand-in for NGUI, the UI toolkit (its drawing is not rebuilt): widgets hold their text, alpha and value;
// tweens only record that they were reset and played.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public float alpha = 1f;
}

public class UILabel : UIWidget
{
    public string text = "";
    public int fontSize;
}

public class UISprite : UIWidget
{
}

public class UIProgressBar : MonoBehaviour
{
    public float value;
}

public class UITweener : MonoBehaviour
{
    public bool playedForward;

    public void ResetToBeginning()
    {
        playedForward = false;
    }

    public void Play(bool forward)
    {
        playedForward = forward;
    }
}

public class TweenScale : UITweener
{
}

public class TweenColor : UITweener
{
}

public class TweenAlpha : UITweener
{
    // Brings the object's widget to the given alpha.
    public static void Begin(GameObject go, float duration, float alpha, float delay)
    {
        go.GetComponent<UIWidget>().alpha = alpha;
    }
}

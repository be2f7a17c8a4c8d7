// Stand-in for the NGUI widgets that src/ uses: labels, sprites, a scale tween and the button
// message. Written for this project from how src/ uses them; nothing is drawn.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = string.Empty;
}

public class UISprite : MonoBehaviour
{
    public Color color = new Color(1, 1, 1);
    public float fillAmount = 1;
}

/// <summary>Tweens localScale between from and to over duration, forward or back.</summary>
public class TweenScale : MonoBehaviour
{
    public Vector3 from;
    public Vector3 to = new Vector3(1, 1, 1);
    public float duration = 1;
    float factor;
    int direction;

    public void Play(bool forward) { direction = forward ? 1 : -1; }

    void Update()
    {
        if (direction == 0) return;
        factor = System.Math.Clamp(factor + direction * Time.deltaTime / duration, 0, 1);
        transform.localScale = from + (to - from) * factor;
        if (factor == 0 || factor == 1) direction = 0;
    }
}

/// <summary>On a click, sends functionName to target with this button's object as the value.</summary>
public class UIButtonMessage : MonoBehaviour
{
    public GameObject target;
    public string functionName;

    void OnClick()
    {
        if (target != null) target.SendMessage(functionName, gameObject);
    }
}

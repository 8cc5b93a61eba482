// Stand-in for the 2D Toolkit components (tk2d*), not the toolkit: each keeps the state that the
// scripts set, and the toggle button flips and sends its message when clicked.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
    public string text = "";
    public Color color = new Color(1, 1, 1, 1);
}

public class tk2dSprite : MonoBehaviour { }

public class tk2dSpriteFromTexture : MonoBehaviour
{
    public Texture texture;
}

public class tk2dUIScrollableArea : MonoBehaviour
{
    public float ContentLength;
}

public class tk2dUIToggleButton : MonoBehaviour
{
    public bool IsOn;
    public GameObject messageTarget;
    public string messageName;

    /// <summary>A click: the toggle flips, then its message goes to its target.</summary>
    public void OnClick()
    {
        IsOn = !IsOn;
        messageTarget.SendMessage(messageName);
    }
}

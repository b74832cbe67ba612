// Stand-in for the NGUI UI kit: the widget state that src/ sets, and UIButtonMessage's click, which sends
// functionName to target only while the button is enabled.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = "";
}

public class UISlicedSprite : MonoBehaviour
{
    public string spriteName;
    public Color color = Color.white;
    public float alpha = 1f;
}

public class UIButtonMessage : MonoBehaviour
{
    public GameObject target;
    public string functionName;

    private void OnClick()
    {
        if (enabled)
            target.SendMessage(functionName, SendMessageOptions.DontRequireReceiver);
    }
}

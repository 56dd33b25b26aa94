// Stand-in for the 2D Toolkit types the scripts name: sprites remember their sprite id, a button
// sends its message to its target object when tapped, the scroll area keeps its value, the camera
// its zoom. Nothing is drawn.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
    public int spriteId;

    public void SetSprite(int newSpriteId) => spriteId = newSpriteId;
}

public class tk2dButton : MonoBehaviour
{
    public GameObject targetObject;
    public string messageName = "";

    void OnMouseDown()
    {
        if (targetObject != null && messageName != "") targetObject.SendMessage(messageName);
    }
}

public class tk2dUIItem : MonoBehaviour { }

public class tk2dUIScrollableArea : MonoBehaviour
{
    public float Value;
    public float ContentLength = 1f;
}

public class tk2dCamera : MonoBehaviour
{
    public float ZoomFactor = 1f;
}

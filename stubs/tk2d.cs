// Stand-in for 2D Toolkit: tk2dButton sends its message to its target object when tapped, and
// tk2dTextMesh holds its text. Nothing is drawn.
using UnityEngine;

public class tk2dButton : Behaviour
{
    public GameObject targetObject;
    public string messageName;

    /// <summary>Sends the message, or returns why the tap does nothing: inactive, disabled or scaled to zero.</summary>
    public string Tap()
    {
        if (!gameObject.activeInHierarchy) return "inactive";
        if (!enabled) return "disabled";
        if (transform.localScale.x == 0 || transform.localScale.y == 0) return "scaled to zero";
        targetObject.SendMessage(messageName);
        return null;
    }
}

public class tk2dTextMesh : Behaviour
{
    public string text = "";
}

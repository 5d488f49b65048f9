using UnityEngine;

/// <summary>
/// Hides renderers on this object and its whole hierarchy at play start, so the objects stay
/// visible only while editing.
/// </summary>
public class HideOnGameStart : MonoBehaviour
{
    // The purpose of this script is pretty simple. Sometimes in the editor
    // its actually quite nice to see things, but when you push that Play button
    // you want everything to disappear. This is the script that lets you do that!
    public bool hide = true;

    void Start()
    {
        if (hide)
        {
            HideChildren(transform);
        }
    }

    void HideChildren(Transform parent)
    {
        if (GetComponent<Renderer>())
        {
            GetComponent<Renderer>().enabled=false;
        }
        // Each child's subtree is hidden first, then the child itself.
        foreach (Transform T in parent)
        {
            if (T.childCount != 0)
            {
                HideChildren(T);
            }
            if (T.GetComponent<Renderer>())
            {
                T.GetComponent<Renderer>().enabled=false;
            }
        }
    }
    void UnHideChildren(Transform parent)
    {
        if (GetComponent<Renderer>())
        {
            GetComponent<Renderer>().enabled=true;
        }
        foreach (Transform T in parent)
        {
            if (T.childCount != 0)
            {
                UnHideChildren(T);
            }
            if (T.GetComponent<Renderer>())
            {
                T.GetComponent<Renderer>().enabled=true;
            }
        }
    }
}

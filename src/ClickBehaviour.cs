/*
 * Relays a click by broadcasting clickFunction, "Click" by default, to clickObject and its
 * children.
 */
using UnityEngine;

public class ClickBehaviour : MonoBehaviour
{
    public GameObject clickObject;
    public string clickFunction="Click";
    void Start()
    {
    }

    public void PerformClick()
    {
        clickObject.BroadcastMessage(clickFunction);
    }
    void Update()
    {
    }
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps the button it sits on not interactable until the timer has passed.
/// </summary>
public class ButtonCoolDown : MonoBehaviour
{
    Button button;
    float endTime;
    bool counting;

    public void SetTimer(float seconds)
    {
        button = GetComponent<Button>();
        button.interactable = false;
        endTime = Time.time + seconds;
        counting = true;
    }

    void Update()
    {
        if (counting && Time.time >= endTime)
        {
            counting = false;
            button.interactable = true;
        }
    }
}

/*
 * Drives the screen: the progress bar with its icon, the records texts, and the task name with its
 * progress. ShowProgress shows the bar and arms a hide time, which Update checks every frame;
 * ResetProgressBar changes only the icon and the fill.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's screen: the action progress bar, the records and the current task.
/// </summary>
public class UIController : MonoBehaviour
{
    private static UIController instance;

    [Header("Action progress")]
    public Image progressIcon;
    public Image progressBar;

    [Header("Records")]
    public Text metersText;
    public Text killsText;
    public Text alliesText;

    [Header("Task")]
    public Text taskNameText;
    public Text taskProgressText;

    /// <summary>
    /// Time at which Update hides the bar; ShowProgress moves it on each call.
    /// </summary>
    float hideTime;
    /// <summary>
    /// Starts true, so Update hides nothing until a ShowProgress call passes false.
    /// </summary>
    bool keepShown = true;

    public static UIController Instance
    {
        get
        {
            if (instance == null)
            {
                // The found object is kept; when none exists this stays null and the search runs
                // again on the next access.
                instance = FindObjectOfType<UIController>();
            }
            return instance;
        }
    }

    public void ResetProgressBar(Sprite icon, float progress)
    {
        progressIcon.sprite = icon;
        progressBar.fillAmount = progress;
    }

    /// <summary>
    /// Shows the bar; unless keepShown, it hides hideDelay seconds after the last call.
    /// </summary>
    public void ShowProgress(Sprite icon, float progress, float hideDelay, bool keepShown)
    {
        ResetProgressBar(icon, progress);
        progressBar.gameObject.SetActive(true);
        // For example, a call at time 10 with a hideDelay of 2 hides the bar from time 12 on,
        // unless another call comes first.
        hideTime = Time.time + hideDelay;
        this.keepShown = keepShown;
    }

    void Update()
    {
        if (!keepShown && Time.time >= hideTime)
            progressBar.gameObject.SetActive(false);
    }

    public void UpdateRecords(int meters, int kills, int allies)
    {
        metersText.text = meters.ToString();
        killsText.text = kills.ToString();
        alliesText.text = allies.ToString();
    }

    public void SetProgress(string name, string progress)
    {
        taskNameText.text = name;
        taskProgressText.text = progress;
    }
}

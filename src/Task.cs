/*
 * A serializable goal that counts progress of one TaskType toward a randomly chosen target,
 * reports it to the UI and grants a reward on completion. Activate is meant to be called first, to
 * clamp the target and show the initial counter.
 */
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class Task
{
    public string name;
    public TaskType type;
    public int difficulty;
    public int progress;
    public int neededProgress = 1;
    [SerializeField]
    public UnityEvent onStart, onComplete;

    public Task(TaskType _type,int _difficulty)
    {
        difficulty = _difficulty;
        type = _type;
        switch (type)
        {
            case TaskType.Eat:
                // The integer Random.Range excludes its upper bound, so difficulty 5 gives a
                // target of 1 to 4.
                neededProgress = Random.Range(1, difficulty);
                name = "Eat " + neededProgress + " times";
                break;
            case TaskType.KillPeacefulAnimal:
                neededProgress = Random.Range(1, difficulty);
                name = "Kill " + neededProgress + " peaceful animals";
                break;
            case TaskType.KillPredator:
                neededProgress = Random.Range(1, difficulty);
                name = "Kill " + neededProgress + " predators";
                break;
            case TaskType.KillBoss:
                name = "Kill Boss";
                neededProgress = 1;
                break;
        }
    }

    public void ResetProgress()
    {
        progress = 0;
    }

    /// <summary>
    /// Progress of other types is ignored, but the UI still refreshes. Completion is not latched:
    /// every call with progress at or above the target grants the reward, fires onComplete again
    /// and returns true.
    /// </summary>
    public bool SetProgress(TaskType progressType,int count)
    {
        if (type == progressType)
        {
            progress += count;
        }
        UIController.Instance.SetProgress(name, progress.ToString() + "/" + neededProgress.ToString());
        if(progress>= neededProgress)
        {
            GameRewardsController.Instance.GetReward("completeTask");
            if (onComplete != null)
            {
                onComplete.Invoke();
            }
            return true;
        }
        return false;
    }

    public Task Activate()
    {
        if(neededProgress<1)
        {
            neededProgress = 1;
        }
        // TaskType.None only matches a None task, so this normally just displays "progress/needed"
        // without counting anything.
        SetProgress(TaskType.None,0);
        if (onStart != null)
        {
            onStart.Invoke();
        }
        return this;
    }
}

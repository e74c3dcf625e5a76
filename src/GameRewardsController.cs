using System;
using UnityEngine;

/// <summary>
/// Gives the named rewards into the player's money.
/// </summary>
public class GameRewardsController : MonoBehaviour
{
    [Serializable]
    public class Reward
    {
        public string name;
        public int amount;
    }

    /// <summary>
    /// Resolved lazily by scene search on first access and cached after that.
    /// </summary>
    private static GameRewardsController instance;

    public Reward[] rewards;
    public int money;

    public static GameRewardsController Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<GameRewardsController>();
            }
            return instance;
        }
    }

    /// <summary>
    /// Adds the amount of the reward of that name; an unknown name adds nothing.
    /// </summary>
    public void GetReward(string name)
    {
        var reward = Array.Find(rewards, r => r.name == name);
        if (reward != null)
            money += reward.amount;
    }
}

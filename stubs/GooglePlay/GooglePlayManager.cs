// Stand-in for the Google Play games achievements: keeps which are unlocked.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GooglePlayManager : MonoBehaviour
{
#pragma warning disable 67 // the game only unsubscribes; nothing loads achievements here
    public static event Action<GooglePlayResult> ActionAchievementsLoaded;
#pragma warning restore 67

    public List<GPAchievement> Achievements = new List<GPAchievement>();

    public void UnlockAchievementById(string id)
    {
        GPAchievement a = Achievements.Find(x => x.Id == id);
        if (a == null)
        {
            a = new GPAchievement { Id = id };
            Achievements.Add(a);
        }
        a.State = GPAchievementState.STATE_UNLOCKED;
        a.CurrentSteps = a.TotalSteps;
        Debug.Log("GooglePlay: unlocked " + id);
    }

    public void ResetAllAchievements()
    {
        foreach (GPAchievement a in Achievements)
        {
            a.State = GPAchievementState.STATE_REVEALED;
            a.CurrentSteps = 0;
        }
        Debug.Log("GooglePlay: achievements reset");
    }

    public void ShowAchievementsUI()
    {
        foreach (GPAchievement a in Achievements)
        {
            Debug.Log("GooglePlay: " + a.Id + " " + a.State);
        }
    }
}

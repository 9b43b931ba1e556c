/*
 * Collects real leaderboard player names to use as fake multiplayer opponents. On Start it
 * requests 15 global all-time "Rank" scores, starting from a random position between 0 and 9. It
 * then loads the profiles for those user IDs and keeps every name except the local user's. It
 * passes these names to RivalNameManager.SetRandomName, or calls the parameterless overload when
 * no scores or names came back. Other scripts read the opponents list through the static instance.
 */
using UnityEngine;
using System.Collections.Generic;
using EasyMobile;

public class FakeMultiplayerManager : MonoBehaviour
{
    public static FakeMultiplayerManager instance;

    public List<string> opponents;

    string[] selectedUsers;

    private void Awake()
    {
        // The static instance is whichever object ran Awake last.
        instance = this;
    }

    void Start()
    {
        Init();
    }

    void Init()
    {
        // Fetching history top players
        GameServices.LoadScores("Rank", Random.Range(0, 10), 15, UnityEngine.SocialPlatforms.TimeScope.AllTime, UnityEngine.SocialPlatforms.UserScope.Global, OnScoresLoaded);
    }

    void OnScoresLoaded(string leaderboardName, UnityEngine.SocialPlatforms.IScore[] scores)
    {
        if (scores != null && scores.Length > 0)
        {
            selectedUsers = new string[scores.Length];
            for (var i = 0; i < scores.Length; i++) selectedUsers[i] = scores[i].userID;
        }


        // selectedUsers stays null when the leaderboard returned no scores, so the profile lookup
        // is skipped.
        if (selectedUsers != null)
        {
            GameServices.LoadUsers(selectedUsers, OnUsersLoaded);
        }
        else
        {
            RivalNameManager.SetRandomName();
        }
    }

    void OnUsersLoaded(UnityEngine.SocialPlatforms.IUserProfile[] loadedUsers)
    {
        // opponents stays null until this callback runs, which is why MultiplayerManager checks it
        // for null.
        opponents = new List<string>();

        if (loadedUsers.Length > 0)
        {
            for (var i = 0; i < loadedUsers.Length; i++)
            {
                if (loadedUsers[i].userName != GameServices.LocalUser.userName)
                {
                    opponents.Add(loadedUsers[i].userName);
                }
            }
        }

        if (opponents.Count > 0) RivalNameManager.SetRandomName(opponents);
        else RivalNameManager.SetRandomName();
    }
}

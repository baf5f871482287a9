// Stand-in for the achievement / leaderboard service (sign-in services are not rebuilt): logs what would be
// reported and sends nothing.
using UnityEngine;

public class GoogleleaderboardSimple : MonoBehaviour
{
    public static GoogleleaderboardSimple instance;

    void Awake()
    {
        instance = this;
    }

    public void Achievement_Level(int level)
    {
        Debug.Log("achievement (not sent): level " + level);
    }

    public void Achievement_Kill(int kills)
    {
        Debug.Log("achievement (not sent): kills " + kills);
    }

    public void Achievement_Die(int deaths)
    {
        Debug.Log("achievement (not sent): deaths " + deaths);
    }

    public void Achievement_Stage(int stage)
    {
        Debug.Log("achievement (not sent): stage " + stage);
    }
}

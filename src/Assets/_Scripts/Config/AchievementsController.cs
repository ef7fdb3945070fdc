using UnityEngine;

public class AchievementsController : MonoBehaviour {
    //achievements won in the current game
    public static int numAchievementsInGame;
}

/*
 * Tracks scoring for the current game (bottles, distance, score) and lifetime records, event
 * counters and a score multiplier that persist in PlayerPrefs. Awake sets Instance and loads
 * stored values, and Start clears the per-game counters. Report methods raise the per-game
 * counters and turn them into score through ReportScore, scaled by Multiplier. ReportGameOver
 * folds the game into the records, adds the achievement bonus to Multiplier and saves. The static
 * bottle helpers reload, change TotalBottles and save, so bottles act as a spendable balance.
 */
using UnityEngine;
using System.Collections.Generic;
using Facebook.MiniJSON;
using System;

public class StatsController : MonoBehaviour {

    /// <summary>
    /// Set in Awake; the static methods below go through it, so a StatsController must have woken
    /// before they are called.
    /// </summary>
    public static StatsController Instance;

    public int BottlesCount {get; private set;} //number of bottles collected during current game
    public int Multiplier {get; private set;}        //multiplier score for current game
	public int Distance {get; private set;}          //distance 
	public int Score {get; private set;}
	public int HighestScore {get; private set;}		//of all games
	public int LongestFly {get; private set;}		//of all games
	public int MaxBottles {get; private set;}		//greatest count of bottles durung one game
	public int TotalGames {get; private set;}
	public int TotalDistance {get; private set;}		//stat distance
	public int TotalBottles {get; private set;}		//all collected bottles
    public int GoldenBarTimes { get; private set; } // special events counter
    public int TigerClawTimes { get; private set; } // special events counter
    public int MegaBottleTimes { get; private set; } // special events counter
    public int WormholeTimes { get; private set; } // special events counter
    public int DistanceOnDragon { get; private set; } // distance on dragon

	/// <summary>
	/// Loaded in LoadStats but written only by SetGameUpgradedToProVersion, not by SaveStats.
	/// </summary>
	public bool IsGameUpgradedToProVersion {get; private set;} //is new version of the game is BUY by user

    public static readonly int[] NumBottlesForAchievement = {200, 300, 600, 900, 1200, 1500, 1800, 2100};
    public static readonly int[] NumScoreForAchievement = {5000, 10000, 25000, 50000, 75000, 1000000, 10000000, 30000000};

    //types of achievements based on the bottle count
    private enum BottlesAchievementType {Bottles200, Bottles300, Bottles600, Bottles900, Bottles1200, Bottles1500, Bottles1800, Bottles2100}; 
    //types of achievements based on the score count
    private enum ScoreAchievementType {Score50000, Score100000, Score250000, Score500000, Score750000, Score1000000}; 

    /// <summary>
    /// These counters are loaded from and saved to PlayerPrefs, so they count power-ups across all
    /// games; a type not listed here leaves every counter unchanged.
    /// </summary>
    public void ReportPowerUpTaken(PowerUp.PowerUpType powerUpType) {
        switch(powerUpType){
            case PowerUp.PowerUpType.WineBooster:
                MegaBottleTimes++;
                if (MegaBottleTimes == 20) {
                }
                break;
            case PowerUp.PowerUpType.GoldenStaff:
                GoldenBarTimes++;
                if (GoldenBarTimes == 20) {
                }
                break;
            case PowerUp.PowerUpType.WormHole:
                WormholeTimes++;
                if (WormholeTimes == 20) {
                }
                break;
            case PowerUp.PowerUpType.TigerClaw:
                TigerClawTimes++;
                if (TigerClawTimes == 20) {
                }
                break;
        }
    }

    /// <summary>
    /// Adds to a lifetime total that is saved with the other counters, so it keeps growing across
    /// games.
    /// </summary>
    public void ReportDistanceOnDragon(int distance) {
        DistanceOnDragon += distance;
        if (DistanceOnDragon == 500) {
        }
    }

    //bottle taken
    public void ReportBottle(bool gives2xPoints)
    {
        BottlesCount++;
        int bottle_cost = 5;

        int double_coeff = gives2xPoints ? 2 : 1;
        // Example: with Multiplier 3, a bottle with gives2xPoints adds 5 * 2 * 3 = 30 to Score,
        // and a plain bottle adds 15.
        int bottleScore = 1 * bottle_cost * double_coeff * Multiplier;
        ReportScore(bottleScore);
    }

    public void ReportMultiplier()
    {
        Multiplier++;
    }

    //report that score's been changed
    private void ReportScore(int score) {
        // Zero or negative amounts are dropped, so a non-positive Multiplier or distance leaves
        // Score unchanged even though Distance is still updated.
        if (score <= 0) return;		
		Score += score;
    }

    public void ReportDistance(int distance) {
        Distance += distance;

        // Example: 10 units at Multiplier 4 adds 40 to Score.
        int deltaScore = distance * Multiplier;
        ReportScore(deltaScore);
    }

    public void ReportGameOver() {
		// The current-game counters keep their values after this call; only ResetCurrentGameStats
		// clears them.
		if (Score > HighestScore) HighestScore = Score;
		if (Distance > LongestFly) LongestFly = Distance;
		if (BottlesCount > MaxBottles) MaxBottles = BottlesCount;
		TotalGames++;
		TotalDistance += Distance;
		TotalBottles += BottlesCount;

        // The bonus is applied before SaveStats so the raised multiplier is what the next game
        // loads.
        UpdateMultiplier();
		SaveStats ();

        Dictionary<string, string> stats = new Dictionary<string, string> ();
        stats.Add("LastGameScore", Score.ToString());
        stats.Add("LastGameDistance", Distance.ToString());
        stats.Add("LastGameBottlesCount", BottlesCount.ToString());
        stats.Add("HighestScore", HighestScore.ToString());
        stats.Add("LongestFly", LongestFly.ToString());
        stats.Add("MaxBottles", MaxBottles.ToString());
        stats.Add("TotalGames", TotalGames.ToString());
        stats.Add("TotalDistance", TotalDistance.ToString());
        stats.Add("TotalBottles", TotalBottles.ToString());
    }


	public void SetGameUpgradedToProVersion() {
		IsGameUpgradedToProVersion = true;
		PlayerPrefs.SetInt ("IsGameUpgradedToProVersion", 1);
	}


    void Awake () {
        Instance = this;
		// Loading here puts stored values in place before this object's Start, which then clears
		// only the per-game counters.
		LoadStats ();
	}
	
    void Start() {
        ResetCurrentGameStats();
    }

    void LoadStats () {
		HighestScore = PlayerPrefs.GetInt("HighestScore", 0);
		LongestFly = PlayerPrefs.GetInt("LongestFly", 0);
		MaxBottles = PlayerPrefs.GetInt("GreatestCountOfBottles", 0);
		TotalGames = PlayerPrefs.GetInt("TotalGames", 0);
		TotalDistance = PlayerPrefs.GetInt("TotalDistance", 0);

        GoldenBarTimes = PlayerPrefs.GetInt("GoldenBarTimes", 0);
        TigerClawTimes = PlayerPrefs.GetInt("TigerClawTimes", 0);
        MegaBottleTimes = PlayerPrefs.GetInt("MegaBottleTimes", 0);
        WormholeTimes = PlayerPrefs.GetInt("WormholeTimes", 0);
        DistanceOnDragon = PlayerPrefs.GetInt("DistanceOnDragon", 0);
        // With nothing stored the multiplier starts at 1, so the first game scores at face value.
        Multiplier = PlayerPrefs.GetInt("Multiplier", 1);

        TotalBottles = PlayerPrefs.GetInt("TotalBottles", 0);

		IsGameUpgradedToProVersion = Convert.ToBoolean(PlayerPrefs.GetInt("IsGameUpgradedToProVersion", 0));
	}

    public void ResetCurrentGameStats() {
		BottlesCount = 0;
		Distance = 0;
		Score = 0;
	}

    void SaveStats () {
		PlayerPrefs.SetInt ("HighestScore", HighestScore);
		PlayerPrefs.SetInt ("LongestFly", LongestFly);
		PlayerPrefs.SetInt ("GreatestCountOfBottles", MaxBottles);
		PlayerPrefs.SetInt ("TotalGames", TotalGames);
		PlayerPrefs.SetInt ("TotalDistance", TotalDistance);
		PlayerPrefs.SetInt ("TotalBottles", TotalBottles);

        PlayerPrefs.SetInt("GoldenBarTimes", GoldenBarTimes);
        PlayerPrefs.SetInt("TigerClawTimes", TigerClawTimes);
        PlayerPrefs.SetInt("MegaBottleTimes", MegaBottleTimes);
        PlayerPrefs.SetInt("WormholeTimes", WormholeTimes);
        PlayerPrefs.SetInt("DistanceOnDragon", DistanceOnDragon);
        PlayerPrefs.SetInt("Multiplier", Multiplier);
	}

    //adds the count of achievements to the multiplier as bonus for user
    public static void UpdateMultiplier() {
        // Each game over adds the current achievement count, so the bonus compounds: a multiplier
        // of 1 with 2 achievements becomes 3, then 5 after the next game if the count stays 2.
        Instance.Multiplier += AchievementsController.numAchievementsInGame;
    }

    void Update() {
        // Pressing L clears the in-memory HighestScore and sets NewHighscore's showHighscore flag;
        // the cleared record reaches PlayerPrefs only when a later SaveStats runs.
        if (Input.GetKeyDown(KeyCode.L)) {
            Debug.Log(HighestScore);
            HighestScore = 0;
            Debug.Log(Score);
            NewHighscore.Instance.showHighscore = true;
        }
    }

    public static bool TakeBottleLikeGameCoins(int numBottle)
	{
		// The check uses the in-memory balance. Example: with 100 bottles, spending 30 leaves 70
		// and returns true, while spending 120 returns false and changes nothing.
		if (numBottle <= Instance.TotalBottles) {
			// LoadStats replaces every stored field with its saved value before the subtraction is
			// saved, so unsaved in-memory changes give way to the stored ones.
			Instance.LoadStats();
			Instance.TotalBottles = Instance.TotalBottles - numBottle;
            Instance.SaveStats();
            
			Dictionary <string, string> stats = new Dictionary <string, string> ();
			stats.Add ("BottlesSpent", numBottle.ToString ());
			stats.Add ("TotalBottles", Instance.TotalBottles.ToString ());

			return true;
		} else {
			Debug.Log("Not enough money in the account");
			Dictionary <string, string> stats = new Dictionary <string, string> ();
			stats.Add ("TotalBottles", Instance.TotalBottles.ToString ());

			return false;
		}
    }

    public void BuyBottleOnStore (int numberBottlesPurchased)
	{
		// Uses the same reload-then-save order as TakeBottleLikeGameCoins; the amount is added
		// without a sign check.
		Instance.LoadStats();
		TotalBottles += numberBottlesPurchased;
		Instance.SaveStats();

		Dictionary <string, string> stats = new Dictionary <string, string> ();
		stats.Add ("BottlesPurchased", numberBottlesPurchased.ToString ());
		stats.Add ("TotalBottles", TotalBottles.ToString ());
    }
}

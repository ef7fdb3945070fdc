/*
 * Tests StatsController's scoring, records, totals and stored flags. MakeStats adds the controller
 * and steps one frame, so Awake and Start run as in a scene. Calling MakeStats again in the same
 * test reads back what an earlier controller stored, which is how the tests check that values are
 * kept.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class StatsTests : EngineTests {
    //as the scene makes it: Awake loads the stats, Start resets the game's
    static StatsController MakeStats() {
        StatsController stats = new GameObject("StatsController").AddComponent<StatsController>();
        Engine.Frame(Scenes.FrameStep);
        return stats;
    }

    [Fact]
    public void GameScoresBottlesAndDistanceTimesTheMultiplier() {
        StatsController stats = MakeStats();
        // One ReportMultiplier takes the multiplier to 2. The expected score of 44 is written as
        // 10 + 20 + 14: the two bottles give 10 and 20 (the second reported with true), and 14 is
        // the distance 7 times the multiplier 2.
        stats.ReportMultiplier();
        stats.ReportBottle(false);
        stats.ReportBottle(true);
        stats.ReportDistance(7);
        Assert.Equal(2, stats.Multiplier);
        Assert.Equal(2, stats.BottlesCount);
        Assert.Equal(7, stats.Distance);
        Assert.Equal(10 + 20 + 14, stats.Score);

        foreach (PowerUp.PowerUpType type in Enum.GetValues(typeof(PowerUp.PowerUpType))) {
            stats.ReportPowerUpTaken(type);
        }
        // Each power-up type is taken once and WormHole once more, so the wormhole count is 2.
        stats.ReportPowerUpTaken(PowerUp.PowerUpType.WormHole);
        Assert.Equal(new[] { 1, 1, 2, 1 }, new[] { stats.MegaBottleTimes, stats.GoldenBarTimes, stats.WormholeTimes, stats.TigerClawTimes });
        stats.ReportDistanceOnDragon(30);
        Assert.Equal(30, stats.DistanceOnDragon);
    }

    [Fact]
    public void GameOverMovesRecordsAndTotalsOnAndSavesThem() {
        StatsController stats = MakeStats();
        stats.ReportBottle(false);
        stats.ReportBottle(false);
        stats.ReportDistance(100);
        AchievementsController.numAchievementsInGame = 2;
        stats.ReportGameOver();
        // The count is set back to 0 so that the second game over adds no achievements.
        AchievementsController.numAchievementsInGame = 0;
        stats.ResetCurrentGameStats();
        Assert.Equal(new[] { 0, 0, 0 }, new[] { stats.Score, stats.Distance, stats.BottlesCount });

        //a second, smaller game keeps the records
        stats.ReportDistance(10);
        stats.ReportGameOver();

        StatsController loaded = MakeStats();
        // After games of 100 and 10: highest score 110 and longest fly 100 come from the first
        // game, while total distance 110 and 2 games are sums. The multiplier of 3 equals 1 plus
        // the 2 achievements set before the first game over.
        Assert.Equal(new[] { 110, 100, 2, 2, 110, 2, 3 }, new[] { loaded.HighestScore, loaded.LongestFly, loaded.MaxBottles,
            loaded.TotalGames, loaded.TotalDistance, loaded.TotalBottles, loaded.Multiplier });
        Assert.Equal(0, loaded.Score);
    }

    [Fact]
    public void BottlesAreSpentLikeCoinsOnlyWhenThereAreEnough() {
        StatsController stats = MakeStats();
        // 50 bought and 20 spent leave 30 in TotalBottles.
        stats.BuyBottleOnStore(50);
        Assert.True(StatsController.TakeBottleLikeGameCoins(20));
        Assert.Equal(30, stats.TotalBottles);

        StringWriter log = new StringWriter();
        TextWriter console = Console.Out;
        // Console.Out is captured to read the refusal message and is restored before any assert,
        // so a failing assert does not leave it redirected.
        Console.SetOut(log);
        bool taken = StatsController.TakeBottleLikeGameCoins(31);
        Console.SetOut(console);
        Assert.False(taken);
        Assert.Contains("Not enough money in the account", log.ToString());
        // A new controller still reads 30, so the refused take of 31 stored no change.
        Assert.Equal(30, MakeStats().TotalBottles);
    }

    [Fact]
    public void ProVersionIsOffUntilSetAndThenSaved() {
        // A fresh controller reads false; after the flag is set, the next controller reads it as
        // true.
        Assert.False(MakeStats().IsGameUpgradedToProVersion);
        StatsController.Instance.SetGameUpgradedToProVersion();
        Assert.True(StatsController.Instance.IsGameUpgradedToProVersion);
        Assert.True(MakeStats().IsGameUpgradedToProVersion);
    }

    [Fact]
    public void KeyLClearsTheHighestScoreAndShowsTheBanner() {
        Scenes.MainScene();
        StatsController stats = StatsController.Instance;
        stats.ReportDistance(10);
        stats.ReportGameOver();
        // The frame after game over still shows no banner and has highest score 10, from the
        // distance alone.
        Engine.Frame(Scenes.FrameStep);
        Assert.Equal(10, stats.HighestScore);
        Assert.False(NewHighscore.Instance.showHighscore);

        // Pressing L and stepping one frame clears the highest score and turns the banner on,
        // leaving the pro flag unset.
        Engine.Press(KeyCode.L);
        Engine.Frame(Scenes.FrameStep);
        Assert.Equal(0, stats.HighestScore);
        Assert.True(NewHighscore.Instance.showHighscore);
        Assert.False(stats.IsGameUpgradedToProVersion);
    }
}

/*
 * Runs the game without a Unity player: the splash scene until level 1 is loaded, the main scene
 * for five seconds of 0.02 s frames, and then one frame with L pressed. It finishes by printing
 * the state that the singletons hold.
 */
using System;
using UnityEngine;

Scenes.SplashScene();
while (Application.loadedLevel != 1) {
    Engine.Frame(Scenes.FrameStep);
}
Console.WriteLine("Splash: level {0} loaded at {1:F1} s", Application.loadedLevel, Time.time);

Scenes.MainScene();
for (float end = Time.time + 5f; Time.time < end; ) {
    Engine.Frame(Scenes.FrameStep);
}
Console.WriteLine("Pressing L (StatsController logs the highest score, then the score):");
// Press only queues L. The following Frame makes GetKeyDown(L) true during that frame's Updates,
// and the frame after it clears the key.
Engine.Press(KeyCode.L);
Engine.Frame(Scenes.FrameStep);

TerrainController road = TerrainController.Instance;
Console.WriteLine("Person at {0}", SpeedProperties.Instance.PersonTransform.position);
Console.WriteLine("First road part: {0} at {1}", road.FirstPart, road.FirstPart.transform.position);
Console.WriteLine("Last road part: {0} at {1}", road.LastPart, road.LastPart.transform.position);
Console.WriteLine("Under the person: {0}", road.personController.CurrentTerrainPart);
StatsController stats = StatsController.Instance;
Console.WriteLine("Stats after L: score {0}, highest score {1}, multiplier {2}, total games {3}; new highscore banner: {4}",
    stats.Score, stats.HighestScore, stats.Multiplier, stats.TotalGames, NewHighscore.Instance.showHighscore);

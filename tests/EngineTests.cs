using UnityEngine;
using Xunit;

//the scripts keep static Instances: one test at a time, each on a fresh engine
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class EngineTests {
    protected EngineTests() {
        Engine.Reset();
    }

    protected static void Run(float seconds, float step = Scenes.FrameStep) {
        // Half a step of slack keeps float drift from adding a frame, so Run(1f, 0.25f) makes
        // exactly four.
        for (float end = Time.time + seconds; Time.time < end - step / 2; ) {
            Engine.Frame(step);
        }
    }
}

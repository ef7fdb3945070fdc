using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class SceneTests : EngineTests {
    //road parts in order, as TerrainController lays them under itself
    static List<TerrainPart> Road() {
        List<TerrainPart> parts = new List<TerrainPart>();
        foreach (Transform t in TerrainController.Instance.transform) {
            if (t.gameObject.activeSelf) parts.Add(t.GetComponent<TerrainPart>());
        }
        return parts;
    }

    //a straight part meets a curved one within 0.01 (the script's own geometry), curved ones meet exactly
    static void AssertNear(Vector3 expected, Vector3 actual) {
        Assert.True(Vector3.Distance(expected, actual) < 1e-2f, expected + " != " + actual);
    }

    [Fact]
    public void SplashLoadsTheMainSceneAfterTwoSeconds() {
        Scenes.SplashScene();
        // At 1.9 s the splash is still loaded. By 2.1 s the main scene, level 1, has taken over.
        Run(1.9f);
        Assert.Equal(0, Application.loadedLevel);
        Run(0.2f);
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void RoadIsLaidAheadAsFarAsTheFieldOfView() {
        Scenes.MainScene();
        Engine.Frame(Scenes.FrameStep);
        List<TerrainPart> road = Road();
        Vector3 person = SpeedProperties.Instance.PersonTransform.position;
        // The last part is the first one 300 or more away from the person, and the part before it
        // is still within 300.
        Assert.True(Vector3.Distance(person, road[road.Count - 1].transform.position) >= 300f);
        Assert.True(Vector3.Distance(person, road[road.Count - 2].transform.position) < 300f);
        for (int i = 0; i < road.Count; i++) {
            Assert.Equal(i, road[i].IndexNumber);
            //30 straight parts (the scene starts straight), then 6 curved ones, then straight again
            Assert.Equal(i >= 30 && i < 36 ? 3f : 0f, road[i].curvature);
            // The texture's y offset runs on 0.3 per part, keeping only the fraction. Part 4 gives
            // 1.2, so its offset is 0.2.
            float offset = 0.3f * i;
            Assert.Equal(offset - Mathf.FloorToInt(offset), road[i].GetComponent<Renderer>().material.mainTextureOffset.y, 4);
            //an obstacle and two buildings
            Assert.Equal(3, road[i].transform.Cast<Transform>().Count());
            if (i == 0) continue;
            //the far edge of the part before is the near edge of this one
            Vector3[] before = road[i - 1].GetComponent<MeshFilter>().mesh.vertices;
            Vector3[] part = road[i].GetComponent<MeshFilter>().mesh.vertices;
            AssertNear(road[i - 1].transform.TransformPoint(before[0]), road[i].transform.TransformPoint(part[3]));
            AssertNear(road[i - 1].transform.TransformPoint(before[1]), road[i].transform.TransformPoint(part[2]));
        }
    }

    [Fact]
    public void StraightRoadHasOnlyStraightParts() {
        Scenes.MainScene();
        // Once straight is set, curve gives no curved parts.
        TerrainController.Instance.curve = true;
        TerrainController.Instance.straight = true;
        Run(1f);
        Assert.All(Road(), part => Assert.Equal(0f, part.curvature));
    }

    static bool IsObstacle(Transform t) {
        return t.gameObject.name.StartsWith("Obstacle");
    }

    [Fact]
    public void PartsLeftBehindGoBackToThePoolWithTheirObstacles() {
        Scenes.MainScene();
        Engine.Frame(Scenes.FrameStep);
        int last = Road()[Road().Count - 1].IndexNumber;
        //the camera looks ahead, over the person's part
        Assert.False(Road()[0].IsVisible);
        Assert.True(Road()[5].IsVisible);

        // Three seconds of travel lay new parts ahead and free the ones behind.
        Run(3f);
        List<TerrainPart> road = Road();
        TerrainPart current = TerrainController.Instance.personController.CurrentTerrainPart;
        Assert.True(road[0].IndexNumber > 0);
        Assert.True(road[road.Count - 1].IndexNumber > last);
        Assert.Contains(current, road);
        // The first part left is the current one, is still in view, or lies within 20 of the
        // person by Tools.Distance2D.
        Assert.True(road[0] == current || road[0].IsVisible
            || Tools.Distance2D(road[0].transform.position, SpeedProperties.Instance.PersonTransform.position) <= 20f);
        //parts in the pool hold no obstacles, parts on the road one and their two buildings
        foreach (Transform pooled in ObjectsPool.Instance.transform) {
            Assert.DoesNotContain(pooled.Cast<Transform>(), IsObstacle);
        }
        Assert.All(road, part => Assert.Equal(3, part.transform.Cast<Transform>().Count()));
    }

    [Fact]
    public void CurrentTerrainPartIsFoundByARayDown() {
        Scenes.MainScene();
        Engine.Frame(Scenes.FrameStep);
        // Part 33 is one of the curved parts, 30 to 35, so the lookup is tested on curved
        // geometry.
        TerrainPart part = Road()[33];
        Transform target = new GameObject("Target").transform;
        target.position = part.transform.TransformPoint(new Vector3(2f, 1f, 1f));
        Assert.Same(part, TerrainController.GetCurrentTerrainPart(target));

        //a box that is not floor, above the road
        GameObject box = new GameObject("Box");
        box.AddComponent<BoxCollider>();
        // The ray down from the target hits this box before the road. A hit that is not floor
        // gives null, even with road further down.
        box.transform.position = target.position + new Vector3(0f, -0.5f, 0f);
        Assert.Null(TerrainController.GetCurrentTerrainPart(target));

        // Far off the road nothing is hit, which also gives null.
        target.position = new Vector3(1000f, 1f, 0f);
        Assert.Null(TerrainController.GetCurrentTerrainPart(target));
    }
}

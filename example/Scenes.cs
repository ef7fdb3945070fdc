/*
 * Builds the two scenes in code. Level 0 is a lone Splashscreen object; level 1 is the road
 * settings, pools, controllers, person, camera and sprite. MainScene keeps every object inactive
 * until its fields are set, then activates the objects in creation order so their Awake calls run
 * in that order.
 */
using UnityEngine;
using System.Collections.Generic;

//The host's part of Unity: each scene built in code as Unity would load it, with its components and field values.
public static class Scenes {
    /// <summary>
    /// Seconds per simulated frame. Program passes it to every Engine.Frame, so 50 frames add one
    /// second to Time.time.
    /// </summary>
    public const float FrameStep = 0.02f;

    //level 0
    public static void SplashScene() {
        new GameObject("Splashscreen").AddComponent<Splashscreen>();
    }

    //level 1: objects are made inactive, given their scene values, then activated in order (Awake)
    public static void MainScene() {
        List<GameObject> scene = new List<GameObject>();
        // Each object is made inactive before its component is added, so the stub's AddComponent
        // skips Awake. The list records the order for the final activation.
        T Make<T>(string name) where T : Component, new() {
            GameObject go = new GameObject(name);
            go.SetActive(false);
            scene.Add(go);
            return go.AddComponent<T>();
        }

        TerrainProperties terrain = Make<TerrainProperties>("TerrainProperties");
        terrain.destroyingDistance = 20f;
        terrain.curveParts = 6;
        terrain.straightParts = 30;
        terrain.curve = false;
        terrain.roadTextureScale = new Vector2(1f, 0.3f);
        terrain.roadMaterialColor = new Color(0.5f, 0.5f, 0.5f);
        terrain.roadWidth = 10f;
        terrain.roadAngle = 3f;

        SpeedProperties speed = Make<SpeedProperties>("SpeedProperties");
        Make<SoundsProperties>("SoundsProperties");
        SkyboxesProperties skyboxes = Make<SkyboxesProperties>("SkyboxesProperties");
        skyboxes.normalSkybox = new Material();
        skyboxes.survivalSkybox = new Material();

        Make<StatsController>("StatsController");
        Make<NewHighscore>("NewHighscore");
        Make<ObjectsPool>("ObjectsPool");
        // These controllers register 50 obstacle and 100 building copies with ObjectsPool.Instance
        // in their Awake, so ObjectsPool must be made, and woken, before them.
        Make<ObstaclesController>("ObstaclesController").obstacle = Placeholder("Obstacle");
        Make<BuildingsController>("BuildingsController").building = Placeholder("Building");

        ConstantMotion person = Make<ConstantMotion>("Person");
        person.transform.position = new Vector3(0f, 1f, 0f);
        person.position = new Vector3(0f, 0f, 20f);
        Camera camera = Make<Camera>("Camera");
        // Setting the parent keeps the camera's world place. localPosition then puts it 3 up and 6
        // behind the person, so with the person at (0,1,0) the camera sits at (0,4,-6).
        camera.transform.parent = person.transform;
        camera.transform.localPosition = new Vector3(0f, 3f, -6f);
        speed.PersonTransform = person.transform;
        speed.CameraTransform = camera.transform;

        PersonController personController = Make<PersonController>("PersonController");
        TerrainController road = Make<TerrainController>("Terrain");
        road.personController = personController;
        road.roadMaterial = new Material() { mainTexture = new Texture2D(1, 1) };
        Make<GameController>("GameController");

        AnimatedSprite sprite = Make<AnimatedSprite>("Sprite");
        sprite.gameObject.AddComponent<MeshRenderer>().material = new Material() { mainTexture = new Texture2D(1, 1) };
        sprite.data = new AnimationData() { loop = true, playOnAwake = true };

        foreach (GameObject go in scene) {
            go.SetActive(true);
        }
    }

    //blank art: an inactive object with a renderer, as a prefab is
    static Transform Placeholder(string name) {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        go.AddComponent<MeshRenderer>().material = new Material();
        return go.transform;
    }
}

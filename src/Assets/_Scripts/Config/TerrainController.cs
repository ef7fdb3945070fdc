/*
 * Builds an endless road out of pooled quad pieces. Awake copies settings from TerrainProperties,
 * builds one curved and one straight template, registers each with ObjectsPool at 100 copies and
 * disables the templates. Restart must run before Update, since the piece list is null until then.
 * Each frame new pieces are chained onto the last one while it is within 300 units of the player,
 * alternating runs of curved and straight pieces, and pieces at the front of the list go back to
 * the pool once they are behind the player and out of sight.
 */
using UnityEngine;
using System.Collections.Generic;

public class TerrainController : MonoBehaviour {
    /// <summary>
    /// Every piece is 8 units long along its centre line, because its two side half-lengths always
    /// add up to twice this value.
    /// </summary>
    public const float RoadPartHalfLenght = 4f;

    public PersonController personController;
    public float destroyingDistance;

    //list of generated road parts 
    //current (enabled) road parts
    private List<TerrainPart> generatedTerrainParts;    

    /// <summary>
    /// Each piece takes this count as its IndexNumber before the count is incremented, so the first
    /// piece is 0. The same count drives the texture offset and the switching between curved and
    /// straight runs.
    /// </summary>
    private int partsGenerated;

    private int nextPartDirectionChange;
    public int curveParts;
    public int straightParts;

    public TerrainPart LastPart {
        get {
            if (generatedTerrainParts != null && generatedTerrainParts.Count != 0)
                return generatedTerrainParts[generatedTerrainParts.Count - 1];
            return null;
        }
    }

    public TerrainPart FirstPart {
        get {
            if (generatedTerrainParts != null && generatedTerrainParts.Count != 0)
                return generatedTerrainParts[0];
            return null;
        }
    }    

    public Material roadMaterial;

    public bool straight = false;
    /// <summary>
    /// The fog set in Awake starts at 3/5 of this distance (180) and ends 50 units later (230).
    /// </summary>
    private float fieldOfView = 300f;
   
    //road texture, scale of texture
    public static TerrainController Instance;
    public Texture2D roadTexture;
    public Vector2 roadTextureScale;    

    //road and terrain properties
    public Color roadMaterialColor;
    public float roadWidth;
    public float roadAngle;

    private float w, h, b;
    private Vector3 nextPartLocalPos;

    public bool curve = true;

    //Distance counter for form curves to straight and vice versa
    private int lastCurveSwitched = 0;

    private TerrainPart TerrainForwardCurve { get; set; }
    private TerrainPart TerrainForwardStraight { get; set; }

    void Awake() {
        RenderSettings.fogStartDistance = fieldOfView * 3/5;
        RenderSettings.fogEndDistance = fieldOfView * 3/5 + 50;
        Instance = this;

        // Reads TerrainProperties.Instance and ObjectsPool.Instance, so both must already be set
        // when this Awake runs.
        destroyingDistance = TerrainProperties.Instance.destroyingDistance;
        curveParts = TerrainProperties.Instance.curveParts;
        straightParts = TerrainProperties.Instance.straightParts;
        straight = TerrainProperties.Instance.straight;
        roadTexture = TerrainProperties.Instance.roadTexture;
        roadTextureScale = TerrainProperties.Instance.roadTextureScale;
        roadMaterialColor = TerrainProperties.Instance.roadMaterialColor;
        roadWidth = TerrainProperties.Instance.roadWidth;
        roadAngle = TerrainProperties.Instance.roadAngle;
        curve = TerrainProperties.Instance.curve;

        TerrainForwardCurve = GenerateCurveTerrainPart ("RoadPartCurve", roadAngle);
        TerrainForwardStraight = GenerateCurveTerrainPart ("RoadPartStraight", 0f);

        ObjectsPool.Instance.AddPoolElement(new ObjectsPool.PoolElement() { obj = TerrainForwardCurve.transform, count = 100 });
        TerrainForwardCurve.gameObject.active = false;

        ObjectsPool.Instance.AddPoolElement(new ObjectsPool.PoolElement() { obj = TerrainForwardStraight.transform, count = 100 });
        TerrainForwardStraight.gameObject.active = false;
    }

    void Start() {

    }

    public void Restart() {
        // LastPart is now null, so GenerateTerrainPart places the first piece at the origin with
        // no rotation.
        generatedTerrainParts = new List<TerrainPart>();
        partsGenerated = 0;
        lastCurveSwitched = 0;
        GenerateTerrainPart();
    }
    
    /// <summary>
    /// Adds a BoxCollider, a Floor component (so GetCurrentTerrainPart can accept a hit on it) and
    /// a TerrainPart that stores the curvature and both side half-lengths used for chaining.
    /// </summary>
    private TerrainPart GenerateCurveTerrainPart(string name, float curvature) {
        float m, n;

        Transform terrainPartTransform = CreateRoadMesh(name, curvature, out m, out n);
        terrainPartTransform.gameObject.AddComponent<BoxCollider>();
        terrainPartTransform.gameObject.AddComponent<Floor>();
        TerrainPart terrainPart = terrainPartTransform.gameObject.AddComponent<TerrainPart>();
        terrainPart.curvature = curvature;
        terrainPart.m = m;
        terrainPart.n = n;

        return terrainPart;
    }

    //creatint road part as simple plane
    private Transform CreateRoadMesh(string name, float angle, out float m, out float n) {
        Vector3[] verticles = new Vector3[4];
        Vector3[] normals = new Vector3[4];
        Vector2[] uvs = new Vector2[4];
        int[] indicies = new int[6];
        Mesh mesh = new Mesh();

        GameObject planeGameObject = new GameObject();
        planeGameObject.name = name;

        planeGameObject.transform.parent = transform;
        planeGameObject.AddComponent<MeshFilter>();
        planeGameObject.GetComponent<MeshFilter>().mesh = mesh;

        Vector3 norm = Vector3.right;
        Vector3 forw = Vector3.forward;

        w = roadWidth;
        h = RoadPartHalfLenght;
        b = Mathf.Deg2Rad * (90 - angle);

        // The piece is a trapezoid whose end edges are turned by angle. Its left side runs from -n
        // to +n along z and its right side from -m to +m, with m + n = 2h. Example: width 6 and
        // angle 10 give b = 80° and tan ≈ 5.67, so n ≈ 3.47 and m ≈ 4.53. At angle 0 the tangent
        // is huge, n and m are both about 4, and the piece is a rectangle.
        n = h - w / (2f * Mathf.Tan(b));
        m = 2f * h - n;

        verticles[0] = -w / 2f * norm + n * forw;
        verticles[1] = w / 2f * norm + m * forw;
        verticles[2] = w / 2f * norm - m * forw;
        verticles[3] = -w / 2f * norm - n * forw;

        normals[0] = Vector3.up;
        normals[1] = Vector3.up;
        normals[2] = Vector3.up;
        normals[3] = Vector3.up;

        // V runs from 0 to 1 along the longer right side, and the left side gets the matching
        // middle share, so the texture scale is the same across the width.
        uvs[0] = new Vector2(0f, (m + n) / (2 * m));
        uvs[1] = new Vector2(1f, 1f);
        uvs[2] = new Vector2(1f, 0f);
        uvs[3] = new Vector2(0f, (m - n) / (2 * m));

        indicies[0] = 0;
        indicies[1] = 1;
        indicies[2] = 3;
        indicies[3] = 3;
        indicies[4] = 1;
        indicies[5] = 2;

        mesh.vertices = verticles;
        mesh.normals = normals;
        mesh.uv = uvs;
        mesh.triangles = indicies;

        planeGameObject.AddComponent<MeshRenderer>();
        planeGameObject.GetComponent<MeshRenderer>().material = roadMaterial;
        // Reading .material gives this renderer its own material instance, so these settings do
        // not change the roadMaterial asset.
        planeGameObject.GetComponent<MeshRenderer>().material.color = roadMaterialColor;
        planeGameObject.GetComponent<MeshRenderer>().material.mainTextureScale = roadTextureScale;

        return planeGameObject.transform;
    }

    void Update() {
        UpdateTerrainGeneration();
        UpdateTerrainDestroying();
    }

    private void UpdateTerrainGeneration() {
        if (straight) {
            curve = false;
        }

        // With curveParts 5 and straightParts 10, starting on a curve, the road switches to
        // straight when partsGenerated reaches 5 and back to curved at 15.
        while (Vector3.Distance(personController.Person.position, LastPart.transform.position) < fieldOfView) {
            GenerateTerrainPart();

            //change directions if need to swtich between curved and straight paths
            if ((curve && (partsGenerated >= lastCurveSwitched + curveParts))
                || (!curve && (partsGenerated >= lastCurveSwitched + straightParts))) {
                curve = !curve;
                lastCurveSwitched = partsGenerated;
            }
        }
    }

    //generating terrain part
    private void GenerateTerrainPart() {
        TerrainPart partForGeneration;
        if (curve && !straight) {
            partForGeneration = TerrainForwardCurve;
        } else {
            partForGeneration = TerrainForwardStraight;
        }
        
        if (LastPart == null) {
            GenerateTerrainPart(partForGeneration, new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f));
        } else {
            // Pieces join middle to middle. a and b are both 4, since m + n = 2h, and the new
            // piece turns by the sum of both curvatures. For two straight pieces delta is 90°, so
            // the new centre lies at (0, 0, 8) in the last piece's local space.
            float delta = Mathf.Deg2Rad * (90 - (LastPart.curvature + partForGeneration.curvature));

            float a = (LastPart.m + LastPart.n) / 2f;
            float b = (partForGeneration.m + partForGeneration.n) / 2f;

            nextPartLocalPos = new Vector3(-b * Mathf.Cos(delta), 0, a + b * Mathf.Sin(delta));
            Vector3 nextPartWorldPos = LastPart.transform.TransformPoint(nextPartLocalPos);

            GenerateTerrainPart(
                partForGeneration,
                nextPartWorldPos,
                LastPart.transform.rotation.eulerAngles + new Vector3(0f, -(LastPart.curvature + partForGeneration.curvature), 0f)
                );
        }
        partsGenerated++;
    }

    //generating terrain part
    private void GenerateTerrainPart(TerrainPart partForGeneration, Vector3 pos, Vector3 rot) {
        GameObject go = ObjectsPool.Push(partForGeneration.transform, pos, Quaternion.Euler(rot)).gameObject;

        TerrainPart terrainPart = go.GetComponent<TerrainPart>();

        terrainPart.transform.parent = transform;

        //added it to the list of enabled road parts (need to switch it off when its out of camera's view)
        generatedTerrainParts.Add(terrainPart);
        terrainPart.IndexNumber = partsGenerated;

        // Obstacles created here are later cleared by this IndexNumber when the piece is recycled.
        ObstaclesController.GenerateObstacle(terrainPart.transform);
		BuildingsController.GenerateRoadsideBuildings(terrainPart.transform);
        
        // Only the fractional part is kept, so the pattern continues across pieces. A y scale of
        // 0.25 on piece 6 gives 1.5, which becomes an offset of 0.5.
        float deltaOffsetY = roadTextureScale.y * partsGenerated;
        terrainPart.GetComponent<Renderer>().material.mainTextureOffset = new Vector2(0, deltaOffsetY - Mathf.FloorToInt(deltaOffsetY));
    }

    //update terrain - generate new or delete old road parts
    private void UpdateTerrainDestroying() {
        //destroy road part and remove it oit of list
        while (FirstPart != personController.CurrentTerrainPart
            && !FirstPart.IsVisible
            && Tools.Distance2D(FirstPart.transform.position, personController.Person.position) > destroyingDistance) {
            //removing obstacles at the last road part and last road part
            if (FirstPart == personController.currTerrainPart) return;
            
            // Obstacle requests for the piece's index are dropped before the piece goes back to
            // the pool and leaves the front of the list.
            ObstaclesController.RemoveObstacleRequests(FirstPart.IndexNumber);
            ObjectsPool.Pull(FirstPart.transform);
            generatedTerrainParts.RemoveAt(0);
        }
    }

    public static TerrainPart GetCurrentTerrainPart(Transform target) {
        return GetCurrentTerrainPart(target, Vector3.zero);
    }

    /// <summary>
    /// The raycast has no length limit; the 20 units only size the debug line. Returns null when
    /// nothing is hit or when the object hit fails Floor.IsFloor.
    /// </summary>
    public static TerrainPart GetCurrentTerrainPart(Transform target, Vector3 delta) {
        Vector3 down = Vector3.down;
        float downDist = 20f;

        Ray ray = new Ray(target.position + delta, down);
        Debug.DrawLine(target.position + delta, target.position + delta + down * downDist, Color.white);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit) && Floor.IsFloor(hit.collider.gameObject)) {
            return hit.collider.GetComponent<TerrainPart>();
        } else {
            return null;
        }
    }

    void OnGUI() {
        if (Debug.isDebugBuild) {
        }
    }
}

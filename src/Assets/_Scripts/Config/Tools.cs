using UnityEngine;

public static class Tools {
    //distance on the ground
    public static float Distance2D(Vector3 a, Vector3 b) {
        return Vector3.Distance(new Vector3(a.x, 0f, a.z), new Vector3(b.x, 0f, b.z));
    }

    //renderer's object is in front of the camera and inside its view
    public static bool IsVisibleFrom(this Renderer renderer, Camera camera) {
        Vector3 p = camera.WorldToViewportPoint(renderer.transform.position);
        return p.z > 0f && p.x >= 0f && p.x <= 1f && p.y >= 0f && p.y <= 1f;
    }
}

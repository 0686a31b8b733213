/*
 * Converts a mouse position in pixels to world coordinates on the z = 0 plane, using the position
 * and orthographic size of the main camera.
 */
using UnityEngine;

public static class CoordsTransformator
{
    public static Vector3 Transform(Vector3 MouseCoords)
    {
        Vector3 cameraCoords = Camera.main.transform.position;
        double h = Camera.main.orthographicSize;
        double w_screen = Screen.width;
        double h_screen = Screen.height;

        double h_world = h * 2;
        double w_world = h_world * w_screen / h_screen;

        float x = (float)(MouseCoords.x / w_screen * w_world);
        float y = (float)(MouseCoords.y / h_screen * h_world);
        Vector3 sizer = new Vector3(x, y, 0);
        Vector3 d_coords = new Vector3((float)w_world / 2, (float)h_world / 2, cameraCoords.z);

        Vector3 tmp = cameraCoords + sizer - d_coords;
        // With size 10 on 1920x1080 and the camera at (17.78, 10), pixel (0,0) maps to (0,0); its
        // y is then raised to 0.01, so no result lies at or below y = 0.
        tmp.y = Mathf.Max(tmp.y, 0.01f);
        return new Vector3(tmp.x, tmp.y, 0);
    }
}

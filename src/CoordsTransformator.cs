using UnityEngine;

public static class CoordsTransformator
{
    public static Vector3 Transform(Vector3 MouseCoords)
    {
        Vector3 cameraCoords = Camera.main.transform.position;
        double h = Camera.main.orthographicSize;
        double w_screen = Screen.width;
        double h_screen = Screen.height;

        double w_10 = h * 2;
        double mainw = w_10 * w_screen / h_screen;

        float x = (float)(MouseCoords.x / w_screen * mainw);
        float y = (float)(MouseCoords.y / h_screen * w_10);
        Vector3 sizer = new Vector3(x, y, 0);
        Vector3 d_coords = new Vector3((float)mainw / 2, (float)w_10 / 2, cameraCoords.z);

        Vector3 tmp = cameraCoords + sizer - d_coords;
        tmp.y = Mathf.Max(tmp.y, 0.01f);
        return new Vector3(tmp.x, tmp.y, 0);
    }
}

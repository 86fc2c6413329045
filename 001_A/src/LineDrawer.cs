/*
 * Draws lines with immediate-mode GUI by stretching a white texture into a rotated rectangle, so
 * it must be called from OnGUI. The instance is created lazily.
 */
using UnityEngine;

public sealed class LineDrawer
{
    private static LineDrawer singleton = null;

    private Texture whiteTexture;

    private LineDrawer()
    {
        whiteTexture = (Texture)Resources.Load("white");
    }

    public static LineDrawer instance
    {
        get
        {
            if (singleton == null)
                singleton = new LineDrawer();
            return singleton;
        }
    }

    public void DrawScreenLine(Vector2 start, Vector2 end, Color color, float width = 1f)
    {
        //Draw
        Color guiColor = GUI.color;
        Matrix4x4 matrixBackup = GUI.matrix;
        GUI.color = color;

        Vector2 vector = end - start;
        float num = vector.magnitude;
        // Converts radians to degrees. For example, from (0,0) to (10,10) the angle is 45 and the
        // length is about 14.14.
        float angle = Mathf.Atan2(vector.y, vector.x) * 57.29578f;
        GUI.matrix = Matrix4x4.TRS((start + end) * 0.5f, Quaternion.AngleAxis(angle, Vector3.forward), new Vector3(1f, 1f, 1f));
        // The rectangle is centred on the midpoint, spanning half its length and half its width on
        // each side.
        GUI.DrawTexture(new Rect(-num * 0.5f, -width * 0.5f, num, width), whiteTexture);

        GUI.matrix = matrixBackup;
        GUI.color = guiColor;
    }

    public void DrawWorldLine(Vector3 start, Vector3 end, Color color, float width = 1f)
    {
        //convert to gui space
        Vector3 guiStart = Camera.main.WorldToScreenPoint(start);
        Vector3 guiEnd = Camera.main.WorldToScreenPoint(end);
        // Screen y counts up from the bottom but GUI y counts down from the top, so y is flipped.
        guiStart.y = Screen.height - guiStart.y;
        guiEnd.y = Screen.height - guiEnd.y;

        DrawScreenLine(guiStart, guiEnd, color, width);
    }
}

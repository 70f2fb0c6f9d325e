/*
 * Draws each registered EdgeCollider2D as GL line segments after the camera renders, using the
 * colour of lineMat and a fixed z of zPos. AddCollider and RemoveCollider change the list. The
 * collider points are passed to GL as they are, in the collider's local coordinates.
 */
using UnityEngine;
using System.Collections.Generic;

public class CameraDrawLines : MonoBehaviour
{
    public Material lineMat;
    public float zPos;

    public List<EdgeCollider2D> colliders = new List<EdgeCollider2D>();

    void DrawConnectingLines()
    {
        foreach (EdgeCollider2D collider in colliders)
        {
            // Starting at 1 joins point i-1 to point i, so a collider with n points gives n-1
            // segments.
            for (int i = 1; i < collider.pointCount; i++)
            {
                lineMat.SetPass(0);
                GL.Begin(GL.LINES);
                for (int j = 0; j < 2; j++)
                {
                    GL.Color(lineMat.color);
                    GL.Vertex3(collider.points[i - 1].x, collider.points[i - 1].y, zPos);
                    GL.Vertex3(collider.points[i].x, collider.points[i].y, zPos);
                }
                GL.End();
            }
        }
    }

    public void AddCollider(EdgeCollider2D collider)
    {
        colliders.Add(collider);
    }
    public void RemoveCollider(EdgeCollider2D collider)
    {
        colliders.Remove(collider);
    }

    void OnPostRender()
    {
        DrawConnectingLines();
    }
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Splits a simple polygon, in either winding, into n-2 triangles by ear clipping: 3 indices into
/// the points per triangle, clockwise as Unity draws front faces.
/// </summary>
public class Triangulator
{
    private Vector2[] points;

    public Triangulator(Vector2[] points)
    {
        this.points = points;
    }

    public int[] Triangulate()
    {
        var indices = new List<int>();
        var corners = new List<int>();
        for (int i = 0; i < points.Length; i++)
        {
            corners.Add(i);
        }
        if (corners.Count < 3)
            return indices.ToArray();

        // The corners are walked counter-clockwise, so an ear turns left.
        if (Area() < 0)
        {
            corners.Reverse();
        }

        while (corners.Count >= 3)
        {
            int count = corners.Count;
            int ear = FindEar(corners);
            indices.Add(corners[(ear + 1) % count]);
            indices.Add(corners[ear]);
            indices.Add(corners[(ear + count - 1) % count]);
            corners.RemoveAt(ear);
        }
        return indices.ToArray();
    }

    private float Area()
    {
        float area = 0f;
        for (int i = 0, j = points.Length - 1; i < points.Length; j = i++)
        {
            area += points[j].x * points[i].y - points[i].x * points[j].y;
        }
        return area / 2f;
    }

    /// <summary>
    /// A convex corner whose triangle holds no other corner; a degenerate rest gives its first.
    /// </summary>
    private int FindEar(List<int> corners)
    {
        int count = corners.Count;
        for (int i = 0; i < count; i++)
        {
            int prev = (i + count - 1) % count;
            int next = (i + 1) % count;
            Vector2 a = points[corners[prev]], b = points[corners[i]], c = points[corners[next]];
            if (Cross(a, b, c) <= 0f)
                continue;

            bool empty = true;
            for (int j = 0; j < count && empty; j++)
            {
                if (j != prev && j != i && j != next)
                {
                    Vector2 p = points[corners[j]];
                    empty = Cross(a, b, p) < 0f || Cross(b, c, p) < 0f || Cross(c, a, p) < 0f;
                }
            }
            if (empty)
                return i;
        }
        return 0;
    }

    private static float Cross(Vector2 a, Vector2 b, Vector2 c)
    {
        return (b.x - a.x) * (c.y - a.y) - (b.y - a.y) * (c.x - a.x);
    }
}

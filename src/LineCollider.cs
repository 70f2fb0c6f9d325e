/*
 * Holds the points of one drawn line and mirrors them into an EdgeCollider2D and a LineRenderer on
 * the same object. AddPoint appends points and sums the segment lengths, but only sets a dirty
 * flag; Update copies the whole list to both components at most once per frame. Balls that hit the
 * edge gain a fraction of their own velocity.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class LineCollider : MonoBehaviour
{
    public List<Vector2> verts = new List<Vector2>();
    public float minLinePartLength = 0.01f;
    public float addVelocityMultiplier = 0.05f;    

    private float length;
    private EdgeCollider2D col;
    private LineRenderer lineRenderer;

    public bool vertsAdded;

    void Awake()
    {
        col = GetComponent<EdgeCollider2D>();
        lineRenderer = GetComponent<LineRenderer>();
    }

    void Update()
    {
        // Batches every point added since the last frame into one collider and renderer update.
        if (vertsAdded)
        {
            col.points = verts.ToArray();

            lineRenderer.SetVertexCount(verts.Count);
            for (var i = 0; i < verts.Count; i++)
            {
                lineRenderer.SetPosition(i, verts[i]);
            }

            vertsAdded = false;
        }
    }

    public float GetLength()
    {
        return length;
    }

    public void AddPoint(Vector2 point, bool force = false)
    {        
        float p = 0f;
        // The first four points are always added and add nothing to length; distance filtering and
        // length accumulation start with the fifth point.
        if (verts.Count > 3)
        {
            p = Vector2.Distance(point, verts[verts.Count - 1]);
            // Example: with the default of 0.01, a point 0.005 from the last one is dropped unless
            // force is set.
            if (p < minLinePartLength && !force)
            {
                return;
            }
        }

        length += p;

        verts.Add(point);
        vertsAdded = true;
    }

    public Vector2 GetEndPoint()
    {
        // Throws on an empty list, so it must only be called after at least one AddPoint.
        return verts[verts.Count - 1];
    }

    void OnCollisionEnter2D(Collision2D c)
    {
        if (addVelocityMultiplier > 0f && c.gameObject.CompareTag("Ball"))
        {
            // Example: with a multiplier of 0.05, a velocity of (2, 0) becomes (2.1, 0).
            c.rigidbody.velocity += c.rigidbody.velocity * addVelocityMultiplier;
        }
    }
}

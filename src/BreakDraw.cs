/*
 * Draws the shape of the PolygonCollider2D as a filled mesh and a closed LineRenderer outline, so
 * editing the collider changes what is seen. Start builds both once. Scale multiplies the collider
 * points and sets dirty, and Update rebuilds the mesh and colour on the next frame. The component
 * also runs in edit mode. The colour is written to the shared material.
 */
using UnityEngine;

[RequireComponent(typeof(LineRenderer))]
[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(PolygonCollider2D))]

[ExecuteInEditMode]
public class BreakDraw : MonoBehaviour
{
    public Color color = Color.red;

    /// <summary>
    /// Scale sets this flag and the end of UpdateMesh clears it, so each change causes one rebuild.
    /// </summary>
    bool dirty = false;
    MeshRenderer mr;

	void Awake()
    {
        if (mr == null)
        {
            mr = GetComponent<MeshRenderer>();
        }
    }

	// Use this for initialization
	void Start ()
    {
        UpdateMesh();
        UpdateColor();
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (dirty)
        {
            UpdateMesh();
            UpdateColor();
        }

	}

    public void Scale(Vector2 s)
    {
        dirty = true;

        PolygonCollider2D col = gameObject.GetComponent<PolygonCollider2D>();

        int numVertices = col.GetTotalPointCount();

        Vector2[] vertices = col.points;
        for (int i = 0; i < numVertices; i++)
        {
            // Scaling is about the collider's local origin; for example, point (2, 1) with s =
            // (0.5, 2) becomes (1, 2).
            vertices[i].x *= s.x;
            vertices[i].y *= s.y;
        }

        col.points = vertices;
    }

    void UpdateMesh()
    {
        int numVertices = 0;

        PolygonCollider2D col = gameObject.GetComponent<PolygonCollider2D>();
        LineRenderer lr = gameObject.GetComponent<LineRenderer>();

        numVertices = col.GetTotalPointCount();

        // Use the triangulator to get indices for creating triangles

        MeshFilter mFilter = GetComponent<MeshFilter>();
        Mesh mesh = new Mesh();

        Vector2[] colPoints = col.points;
        Vector3[] vertices = new Vector3[numVertices];

        // One extra position repeats the first vertex, so the outline closes on itself.
        lr.SetVertexCount(numVertices + 1);


        for (int i = 0; i < numVertices; ++i)
        {
            Vector2 v = colPoints[i];
            vertices[i] = new Vector3(v.x, v.y, 0);
            lr.SetPosition(i, vertices[i]);
        }
        lr.SetPosition(numVertices, vertices[0]);


        // The triangle indices refer to colPoints in order, which is the same order as vertices.
        Triangulator tr = new Triangulator(colPoints);
        int[] indices = tr.Triangulate();

        // Create the mesh
        mesh.vertices = vertices;
        mesh.triangles = indices;
        // The local x, y of each point is used directly as its UV.
        mesh.uv = colPoints;
        mesh.normals = vertices;

        mFilter.mesh = mesh;

        dirty = false;
    }

    public void UpdateColor()
    {
        if (mr == null)
        {
            mr = GetComponent<MeshRenderer>();
        }
        // sharedMaterial is the material asset itself, so every renderer that uses it gets this
        // colour.
        mr.sharedMaterial.SetColor("_TintColor", color);
    }
}

/*
 * Renders a 2D shape taken from the object's PolygonCollider2D. It triangulates the collider
 * points into a filled mesh and traces the same points as a closed LineRenderer outline. Awake
 * creates a material with the configured texture, tiling and offset, and UpdateColor pushes the
 * color to it. Scale multiplies the collider points and sets a dirty flag, and the next Update
 * rebuilds the mesh and color from the changed points.
 */
using UnityEngine;

[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(LineRenderer))]
[RequireComponent(typeof(PolygonCollider2D))]
[ExecuteInEditMode]
public class DestroyBall : MonoBehaviour
{
	public Color color = Color.red;
	public Vector2 tailing = Vector2.one;
	public Vector2 offset = Vector2.zero;
	public Texture tex;
	
	Material mat;
	MeshRenderer mr;
	bool dirty;

	void Awake()
	{
		if (mr == null) mr = GetComponent<MeshRenderer>();

		mat = new Material(Shader.Find("Particles/VertexLit Blended"));
		mat.mainTexture = tex;
		mat.mainTextureScale = tailing;
		mat.mainTextureOffset = offset;
		mr.sharedMaterial = mat;
	}

	void Start()
	{
		UpdateMesh();	
		UpdateColor();
		gameObject.tag = "DestroyBall";
	}
	
	void Update()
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
		PolygonCollider2D pGon = gameObject.GetComponent<PolygonCollider2D>();
		int num = pGon.GetTotalPointCount();
		Vector2[] vertices = pGon.points;
		for (int i = 0; i < num; i++)
		{
			vertices[i].x *= s.x;
			vertices[i].y *= s.y;
		}

		pGon.points = vertices;
	}

	void UpdateMesh()
	{
		int num = 0;
		PolygonCollider2D pGon = gameObject.GetComponent<PolygonCollider2D>();
		LineRenderer lr = gameObject.GetComponent<LineRenderer>();
		
		num = pGon.GetTotalPointCount();
		
		MeshFilter mf = GetComponent<MeshFilter>();
		Mesh mesh = new Mesh();
		
		Vector2[] vertices = pGon.points;
		Vector3[] newVertices = new Vector3[num];
		// One extra position repeats the first point to close the outline: a 3-point collider
		// gives 4 line positions, and the last equals point 0.
		lr.SetVertexCount(num + 1);
		
		for(int i = 0; i < num; i++)
		{
			Vector2 pos2d = vertices[i];
			newVertices[i] = new Vector3(pos2d.x, pos2d.y, 0);
			
			lr.SetPosition(i, newVertices[i]);
		}
		
		lr.SetPosition(num, newVertices[0]);
		
		Triangulator tr = new Triangulator (vertices);
		int[] indices = tr.Triangulate();
		
		mesh.vertices = newVertices;
		mesh.triangles = indices;
		// The raw 2D collider coordinates double as the texture UVs, so tiling and offset apply in
		// collider space.
		mesh.uv = vertices;
		mesh.normals = newVertices;
		
		// Assign back to mesh filter
		mf.mesh = mesh;
		dirty = false;
	}

	public void UpdateColor()
	{
		if (mr == null || mr.sharedMaterial == null) return;
		mr.sharedMaterial.SetColor("_EmisColor", color);
	}
}

/*
 * Blits this camera's image through a material fed the displacement camera's texture, assigned in
 * Start because that texture is created in Awake.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class Displacements : MonoBehaviour {
	
	public DisplacementCamera dc;
	public Material mat;
	
	void Start()
	{
		mat.SetTexture("_DisplacementTex", dc.rt);
	}
	
	void OnRenderImage(RenderTexture src, RenderTexture dest)
	{
		// Simply blit with the material.
		Graphics.Blit(src, dest, mat);
	}
}

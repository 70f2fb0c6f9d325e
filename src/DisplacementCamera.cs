/*
 * Points this camera at a temporary render texture sized from the main camera, shifted right by
 * downsample (a 1920-pixel width with downsample 1 gives 960), and releases it on destroy.
 */
using UnityEngine;

public class DisplacementCamera : MonoBehaviour {
	public RenderTexture rt;
	
	[Range(0, 2)]
	public int downsample = 1;

	void Awake()
	{
		int width = Camera.main.pixelWidth >> downsample;
		int height = Camera.main.pixelHeight >> downsample;
		rt = RenderTexture.GetTemporary(width, height, 0, RenderTextureFormat.Default);
		
		GetComponent<Camera>().targetTexture = rt;
	}

	void Update ()
	{
	}

	void OnDestroy()
	{
		RenderTexture.ReleaseTemporary(rt);
	}
}

/*
 * Shows the view of cam on this object's renderer. Awake creates a render texture the pixel size
 * of the main camera, makes it cam's target and this material's texture, and scales the object to
 * cover the main camera's orthographic view.
 */
using UnityEngine;

public class RenderTextureQuad : MonoBehaviour
{
    public Camera cam;

    RenderTexture texture;
    Renderer rend;

    void Awake()
    {
        texture = new RenderTexture(Camera.main.pixelWidth, Camera.main.pixelHeight, 24);
        cam.targetTexture = texture;
        rend = GetComponent<Renderer>();
        rend.material.mainTexture = texture;

        // Example: an orthographic size of 5 on a 1920x1080 screen gives a height of 10 and a
        // width of about 17.78.
        float height = Camera.main.orthographicSize * 2.0f;
        float width = height / Screen.height * Screen.width;
        transform.localScale = new Vector3(width, height, 1);
    }

    void Update()
    {
        
    }

    void OnDestroy()
    {
        // Releases the texture's GPU memory when the object goes away.
        texture.Release();
    }
}

/*
 * Draws lines that follow the pointer while the left mouse button is held and the level is not
 * paused. Each frame Line extends the current LineCollider to the cursor's world position,
 * creating one from the prefab list as a child of this object when none exists, while a particle
 * effect follows the cursor. A linecast from the line's last point to the cursor against the
 * breakDrawLayer layer ends the line at the hit point, so the next frame begins a new one. Prefabs
 * are chosen by the DrawLineType index stored in PlayerPrefs under "lineType", and totalLength
 * holds the summed length of all lines drawn.
 */
using System.Collections.Generic;
using UnityEngine;

public class LineEditor : MonoBehaviour
{
    public enum DrawLineType
    {
        Default,
        Blue,
        Red,
        Green,
        Pink,
        GreenBlue,
        PinkBlue,
        RedPink
    };

    /// <summary>
    /// Indexed by the DrawLineType value, so its order must match the enum; particlesPrefab follows
    /// the same rule.
    /// </summary>
    public List<GameObject> colliderPrefab;
    public List<ParticleSystem> particlesPrefab;
    public DrawLineType drawLineType;

    public bool inMenu;

    public string breakDrawLayer = "BreakDraw";

    private ParticleSystem currentParticles;
    private LineCollider lineCollider;    
    private float totalLength;

    /// <summary>
    /// Fixed buffer so the linecast allocates nothing; only the first hit is used.
    /// </summary>
    private RaycastHit2D[] resultsHit = new RaycastHit2D[5];

    void OnEnable()
    {
        // In the menu the drawer never subscribes to RestartLevel, so its lines are not cleared by
        // that event.
        if (!inMenu)
        {
            EventManager.StartListening("RestartLevel", OnRestartLevel);
        }
    }

    void OnDisable()
    {
        if (!inMenu)
        {
            EventManager.StopListening("RestartLevel", OnRestartLevel);
        }
    }

    void OnRestartLevel()
    {
        // Destroys every child, which includes every line this editor created.
        foreach (Transform t in gameObject.transform)
        {
            Destroy(t.gameObject);
        }

        totalLength = 0f;
    }

    void Line()
    {
        // Read on every call, so a line type changed in PlayerPrefs takes effect for the next
        // prefab created.
        drawLineType = GetLineType();

        var endPoint = (Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition);

        // A new particle system is created whenever none is held or the held one has stopped.
        if (!currentParticles || !currentParticles.isPlaying)
        {
            currentParticles = GetParticleSystem();
            currentParticles.transform.position = endPoint;
            currentParticles.Play();
        }
        currentParticles.transform.position = endPoint;

        var startPoint = endPoint;
        // With no active line, start and end coincide and the cast covers a single point.
        if (lineCollider != null)
        {
            startPoint = lineCollider.GetEndPoint();
        }

        var count = Physics2D.LinecastNonAlloc(startPoint, endPoint, resultsHit, 1 << LayerMask.NameToLayer(breakDrawLayer));
        if (count > 0)
        {
            if (lineCollider != null)
            {
                // Takes the line's old length out, then adds the new one back, so totalLength
                // stays the sum over all lines.
                totalLength -= lineCollider.GetLength();
                lineCollider.AddPoint(resultsHit[0].point, true);
                totalLength += lineCollider.GetLength();
            }

            BreakDraw();

            return;            
        }        

        if (lineCollider == null)
        {            
            var goLine = GetLineCollider();
            goLine.transform.parent = transform;
            lineCollider = goLine.GetComponent<LineCollider>();
            // The same point is added three times in all, which fills the first vertices without
            // adding any length.
            lineCollider.AddPoint(endPoint);
            lineCollider.AddPoint(endPoint);                        
        }

        totalLength -= lineCollider.GetLength();
        lineCollider.AddPoint(endPoint);
        totalLength += lineCollider.GetLength();
    }

    DrawLineType GetLineType()
    {
        return (DrawLineType)PlayerPrefs.GetInt("lineType");
    }

    GameObject GetLineCollider()
    {
        return Instantiate(colliderPrefab[(int)drawLineType]);
    }

    ParticleSystem GetParticleSystem()
    {
        return Instantiate(particlesPrefab[(int)drawLineType]);
    }
    
    void BreakDraw()
    {               
        lineCollider = null;
    }

    void Update()
    {
        if (MonoBehaviourSingleton<LevelManager>.Instance.IsPaused())
        {
            return;
        }

        if (Input.GetMouseButton(0))
        {
            Line();
        }
        else
        {
            // Releasing the button ends the current line and stops the particles, so the next
            // press starts both afresh.
            BreakDraw();
            
            if (currentParticles)
            {
                currentParticles.Stop();                
                currentParticles = null;
            }
        }        
    }

    public float GetTotalLength()
    {
        return totalLength;
    }
}

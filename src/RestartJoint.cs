/*
 * Restores a spring-jointed body on each level restart. Awake caches the SpringJoint2D; the
 * RestartLevel handler replaces it with a new joint holding the same settings and stops the body.
 * The cached joint must exist before the first restart, since its settings are the source of the
 * copy.
 */
using UnityEngine;

public class RestartJoint : MonoBehaviour
{
    SpringJoint2D joint;

    void OnEnable()
    {
        EventManager.StartListening("RestartLevel", OnRestartLevel);
    }

    void OnDisable()
    {
        EventManager.StopListening("RestartLevel", OnRestartLevel);
    }    

    void Awake()
    {
        joint = GetComponent<SpringJoint2D>();
    }

	void Update()
    {
		
	}

    /// <summary>
    /// Rebuilds the spring joint on restart, copying its settings from the cached one, which the new
    /// joint then replaces.
    /// </summary>
    void OnRestartLevel()
    {
        // Destroy takes effect at the end of the frame, so the cached joint can still be read for
        // the copy below.
        Destroy(gameObject.GetComponent<SpringJoint2D>());

        var newJoint = gameObject.AddComponent<SpringJoint2D>();

        newJoint.dampingRatio = joint.dampingRatio;
        newJoint.distance = joint.distance;
        newJoint.connectedBody = joint.connectedBody;
        newJoint.frequency = joint.frequency;
        newJoint.anchor = joint.anchor;
        newJoint.connectedAnchor = joint.connectedAnchor;
        newJoint.breakForce = joint.breakForce;
        joint = newJoint;
        
        // Clears motion left over from before the restart.
        GetComponent<Rigidbody2D>().velocity = Vector2.zero;
    }
}

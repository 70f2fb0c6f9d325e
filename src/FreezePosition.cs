/*
 * Pins the selected axes of the object's position to where it was at Start, snapping them back in
 * any frame they drift. The "RestartLevel" event returns the whole position there.
 */
using UnityEngine;

public class FreezePosition : MonoBehaviour
{
	public bool x;
	public bool y;
	public bool z;
	Vector3 startPos = Vector3.zero;

	void Start()
	{
		// Until Start runs, startPos is zero, so a restart event before then moves the object to
		// the origin.
		startPos = transform.position;
	}

	void OnEnable()
	{
		EventManager.StartListening("RestartLevel", OnRestartLevel);
	}

	void OnDisable()
	{
		EventManager.StopListening("RestartLevel", OnRestartLevel);
	}

	void Update()
	{
		if (x || y || z)
		{
			bool update = false;
			Vector3 v = transform.position;
			if (x && startPos.x != transform.position.x)
			{
				v.x = startPos.x;
				update = true;
			}
			if (y && startPos.y != transform.position.y)
			{
				v.y = startPos.y;
				update = true;
			}
			if (z && startPos.z != transform.position.z)
			{
				v.z = startPos.z;
				update = true;
			}

			if (update) transform.position = v;
		}
	}

	void OnRestartLevel()
	{
		transform.position = startPos;
	}
}

/*
 * Spins the object about its Y axis by the horizontal movement of a single touch.
 */
using UnityEngine;

public class RotateOnSwipe : MonoBehaviour
{
	void Update () {
		if (Input.touchCount == 1)
		{
			Touch touch = Input.GetTouch(0);
			if (touch.phase == TouchPhase.Moved)
			{
				transform.Rotate(0, touch.deltaPosition.x, 0);
			}
		}
	}
}

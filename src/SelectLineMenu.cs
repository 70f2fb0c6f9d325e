/*
 * Turns all child objects off when the CanvasGroup alpha is exactly zero and back on once it rises
 * above zero. isActive makes each switch happen once per change.
 */
using UnityEngine;

public class SelectLineMenu : MonoBehaviour
{
	CanvasGroup group;
	bool isActive = true;

	private void Awake()
	{
		group = GetComponent<CanvasGroup>();
	}

	private void Update()
	{
		if (group.alpha == 0 && isActive)
		{
			foreach (Transform child in transform)
			{
				child.gameObject.SetActive(false);
			}
			isActive = false;
		}
		else if (group.alpha > 0 && !isActive)
		{
			foreach (Transform child in transform)
			{
				child.gameObject.SetActive(true);
			}
			isActive = true;
		}
	}
}

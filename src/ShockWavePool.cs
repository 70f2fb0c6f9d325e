/*
 * Singleton pool of shock wave objects, loading the prefab from Resources when none is assigned.
 * Spawn reuses the first inactive pooled object, or instantiates and keeps a new one, then places
 * it and scales its first child. ClearAll deactivates the active ones so later spawns can reuse
 * them.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShockWavePool : MonoBehaviourSingleton<ShockWavePool>
{
	public GameObject ShockWavePrefab;

	private List<GameObject> pool = new List<GameObject>();

	private void Awake()
	{
		if (ShockWavePrefab == null)
		{
			ShockWavePrefab = Resources.Load("Prefabs/ShockWave", typeof(GameObject)) as GameObject;
		}
	}

	public static void Spawn(Vector2 pos, float scale)
	{
		GameObject fx = MonoBehaviourSingleton<ShockWavePool>.Instance.pool.Find(delegate(GameObject a)
		{
			// Destroyed entries compare equal to null and are skipped.
			return (a != null && !a.activeSelf);
		});

		if (!fx)
		{
			fx = Instantiate(MonoBehaviourSingleton<ShockWavePool>.Instance.ShockWavePrefab, pos, Quaternion.identity);
			fx.transform.parent = MonoBehaviourSingleton<ShockWavePool>.Instance.transform;
			MonoBehaviourSingleton<ShockWavePool>.Instance.pool.Add(fx);
		}
		else
		{
			fx.SetActive(true);
		}
		fx.transform.position = pos;
		fx.transform.GetChild(0).localScale = new Vector3(scale, scale, 1.0f);
	}

	public static void ClearAll()
	{
		foreach (GameObject fx in MonoBehaviourSingleton<ShockWavePool>.Instance.pool)
		{
			if (fx != null && fx.activeInHierarchy)
			{
				fx.SetActive(false);
			}
		}
	}
}

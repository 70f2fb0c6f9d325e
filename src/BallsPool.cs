/*
 * Holds Ball instances under a singleton and hands out inactive ones before creating new ones,
 * with at most maxBalls active at once. AddBall is static and works through the singleton
 * instance, parenting new balls under the pool. Level restart and exit call Disable on each active
 * ball, which deactivates it after a fade; Clear destroys the balls outright.
 */
using UnityEngine;
using System.Collections.Generic;

public class BallsPool : MonoBehaviourSingleton<BallsPool>
{
    public GameObject ballPrefab;

	// Use this for initialization
	void Awake () {
	    if(ballPrefab == null)
        {
            // When no prefab is assigned in the scene, one is loaded from Resources.
            ballPrefab = Resources.Load("Prefabs/Ball", typeof(GameObject)) as GameObject;
        }
	}

    List<Ball> balls = new List<Ball>();

    public int maxBalls = 200;
    public static Ball AddBall()
    {
        // Free balls are the inactive ones; destroyed (null) entries are skipped.
        List<Ball> ballsToSpawn = 
            MonoBehaviourSingleton<BallsPool>.Instance.balls.FindAll(
                (a) =>
                    {
                        return a != null && !a.gameObject.activeSelf;
                    }
            );

        if (ballsToSpawn != null)
        {
            // Count minus free equals active balls; once maxBalls are active, null is returned and
            // callers must handle it.
            if (MonoBehaviourSingleton<BallsPool>.Instance.balls.Count - ballsToSpawn.Count >= MonoBehaviourSingleton<BallsPool>.Instance.maxBalls)
                return null;
        }

        Ball b = null;
        if (ballsToSpawn.Count > 0)
        {
            // Reactivating a ball runs its OnEnable reset. Its velocity is then zeroed and it is
            // placed at the pool's position.
            b = ballsToSpawn[0];
            b.gameObject.SetActive(true);
            b.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            b.transform.position = MonoBehaviourSingleton<BallsPool>.Instance.transform.position;
        }
        else
        {
            // New balls are created at the world origin, unlike reused balls, which are placed at
            // the pool's position.
            GameObject ballObject = GameObject.Instantiate(MonoBehaviourSingleton<BallsPool>.Instance.ballPrefab, Vector3.zero, Quaternion.identity);
            ballObject.transform.parent = MonoBehaviourSingleton<BallsPool>.Instance.transform;
            b = ballObject.GetComponent<Ball>();
            MonoBehaviourSingleton<BallsPool>.Instance.balls.Add(b);
        }


        return b;
    }

    public static void OnRestartLevel()
    {
        foreach (Ball b in BallsPool.Instance.balls)
        {
            if (b.isActiveAndEnabled)
            {
                b.Disable();
            }
        }
    }
    public static void OnExitLevel()
    {
        foreach (Ball b in BallsPool.Instance.balls)
        {
            if (b.isActiveAndEnabled)
            {
                // A fade speed of 100000 removes all alpha after the first yield (0.1 × 1/60 ×
                // 100000 ≈ 167 at 60 fps), so the balls turn off on the next frame.
                b.Disable(100000);
            }
        }
    }

    public void Clear()
    {
        balls.ForEach((a) =>
        {
            DestroyImmediate(a.gameObject);
        });
        balls.Clear();
        // Repeats until childCount is zero, which also removes children that were never in the
        // list.
        while (transform.childCount > 0)
        {
            foreach (Transform t in transform)
            {
                DestroyImmediate(t.gameObject);
            }
        }
    }
}

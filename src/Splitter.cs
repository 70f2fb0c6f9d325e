/*
 * Splits a ball that enters into two balls moving 45 degrees to either side of its path. The new
 * ball comes from BallsPool and takes the original's color, gravity and Stared flag. Both balls
 * are listed while inside the orb, so their own trigger entries cause no further split, and each
 * one leaves the list on trigger exit.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class Splitter : Orb
{
    private List<GameObject> splittedBalls = new List<GameObject>();

    protected override void OnBallEnter(Ball b)
    {
        if (!splittedBalls.Contains(b.gameObject))
        {
            var newBall = BallsPool.AddBall();

            // With no ball available from the pool, the entering ball passes through unchanged.
            if (!newBall)
            {
                return;
            }

            // The two balls start 0.2 apart on the x axis, centered on the orb.
            newBall.transform.position = transform.position + new Vector3(-0.1f, 0f);
            b.transform.position = transform.position + new Vector3(0.1f, 0f);
            newBall.SetColor(b.GetColor(), true);

            // The new ball's velocity is computed before the original's is changed, so both
            // rotations start from the same velocity.
            newBall.GetRigidbody().velocity = Rotate(b.GetRigidbody().velocity, -45f);
            b.GetRigidbody().velocity = Rotate(b.GetRigidbody().velocity, 45);
            newBall.SetGravity(b.GetGravity());

            splittedBalls.Add(b.gameObject);
            splittedBalls.Add(newBall.gameObject);

            newBall.Stared = b.Stared;
        } 
    }

    void OnTriggerExit2D(Collider2D c)
    {
        splittedBalls.Remove(c.gameObject);        
    }

    public static Vector2 Rotate(Vector2 v, float degrees)
    {
        // Rotates counterclockwise for positive degrees; for example, (1, 0) at 45 becomes about
        // (0.707, 0.707), and at -45 about (0.707, -0.707).
        float sin = Mathf.Sin(degrees * Mathf.Deg2Rad);
        float cos = Mathf.Cos(degrees * Mathf.Deg2Rad);

        float tx = v.x;
        float ty = v.y;

        v.x = (cos * tx) - (sin * ty);
        v.y = (sin * tx) + (cos * ty);
        return v;
    }
}

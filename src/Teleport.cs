/*
 * Moves an entering ball to the teleportOut position, keeping its velocity; with no target
 * assigned it only logs a message.
 */
using UnityEngine;

public class Teleport : Orb
{
    public Transform teleportOut;

    protected override void OnBallEnter(Ball b)
    {
        if (!teleportOut)
        {
            Debug.Log("Wrong out teleport!");
            return;
        }

        b.gameObject.transform.position = teleportOut.transform.position;
    }
}

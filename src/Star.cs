/*
 * Sets Stared on any ball that enters; Splitter copies this flag to the balls it spawns.
 */
using UnityEngine;

public class Star : Orb
{
    protected override void OnBallEnter(Ball b)
    {
        b.Stared = true;
    }
}

/*
 * Negates the gravity value of each ball that enters, so another pass flips it back.
 */
using UnityEngine;

public class GravitySwitcher : Orb
{
    protected override void OnBallEnter(Ball b)
    {
        b.SetGravity(-b.GetGravity());
    }
}

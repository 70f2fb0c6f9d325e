/*
 * Stops any ball that enters by zeroing its rigidbody velocity, then calls its Disable with 100.
 */
using UnityEngine;

public class DestroyOrb : Orb
{
    protected override void OnBallEnter(Ball b)
    {
        b.GetRigidbody().velocity = Vector3.zero;
        b.Disable(100f);        
    }
}

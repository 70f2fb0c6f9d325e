using UnityEngine;

/// <summary>
/// Adds nothing to Orb, so a ball entering it gets only the base tint and sound.
/// </summary>
public class TeleportOut : Orb
{
    
}

using UnityEngine;

/// <summary>
/// A picked-up power-up's ID (0 attack buff, 1 stealth) and place, queued for its respawn.
/// </summary>
public class PowerUpBO
{
    public int powerUpID;
    public Vector3 powerUpPosition;
    public Quaternion powerUpRotation;
}

using UnityEngine;

/// <summary>
/// A killed animal's spawn ID and place, queued by SpawnManager for its respawn.
/// </summary>
public class PreyBO
{
    public int animalID;
    public Vector3 animalPosition;
    public Quaternion animalRotation;
}

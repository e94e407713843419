/*
 * Has no members, so it adds no behavior to the Manager object.
 */
using UnityEngine;

public class AnimalUnlockManger : MonoBehaviour
{
}

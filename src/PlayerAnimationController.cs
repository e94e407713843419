/*
 * Drives the player's Animator through two kinds of parameters: the named animation calls all go
 * through setState, which rewrites the eight state bools together, while the adjust methods write
 * the Direction and Speed floats, either rescaled by UtilityFunctions.scale or as given.
 */
using UnityEngine;

/// <summary>
/// Each animation sets its Animator bool and clears the others.
/// </summary>
public class PlayerAnimationController : MonoBehaviour
{
    public Animator animAccess;

    /// <summary>
    /// These must match the Animator's bool parameter names, since setState only ever touches the
    /// names listed here.
    /// </summary>
    private string[] states = { "IsIdle", "IsLocomotion", "IsStealthIdle", "IsStealthLocomotion", "IsHit", "IsEat", "IsAttack1", "IsAttack2" };

    void Awake()
    {
        // Replaces any Animator assigned in the Inspector with the one on this object.
        animAccess = GetComponent<Animator>();
    }

    private void setState(string state)
    {
        foreach (string name in states)
        {
            // Every bool is written on each call, so a name missing from states leaves all eight
            // false.
            animAccess.SetBool(name, name == state);
        }
    }

    public void idleAnimation() { setState("IsIdle"); }

    public void locomotionAnimation() { setState("IsLocomotion"); }

    public void stealthIdleAnimation() { setState("IsStealthIdle"); }

    public void stealthLocomotionAnimation() { setState("IsStealthLocomotion"); }

    public void hitAnimation() { setState("IsHit"); }

    public void eatAnimation() { setState("IsEat"); }

    // The plain hit.
    public void attackAnimation() { setState("IsAttack2"); }

    // The slash that kills outright.
    public void chargedAttackAnimation() { setState("IsAttack1"); }

    /// <summary>
    /// Example: scale(-1, 1, 0, 1, 0) gives 0.5, the middle of the Direction range; equal fromMin
    /// and fromMax divide by zero.
    /// </summary>
    public void adjustLocomotionDirection(float fromMin, float fromMax, float toMin, float toMax, float value)
    {
        animAccess.SetFloat("Direction", UtilityFunctions.scale(fromMin, fromMax, toMin, toMax, value));
    }

    public void adjustLocomotionSpeed(float fromMin, float fromMax, float toMin, float toMax, float value)
    {
        animAccess.SetFloat("Speed", UtilityFunctions.scale(fromMin, fromMax, toMin, toMax, value));
    }

    /// <summary>
    /// Unlike the overload above, the speed is written without rescaling.
    /// </summary>
    public void adjustLocomotionSpeed(float speed)
    {
        animAccess.SetFloat("Speed", speed);
    }
}

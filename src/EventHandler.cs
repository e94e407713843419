/*
 * Keeps the HUD up to date. Other scripts push the experience fraction and level. The attack bar
 * fills a quarter per charge and is capped at full. The energy bar drains each frame while running
 * is flagged, and refills fully on level-up or sleep. Start needs a Player-tagged object that has
 * both player controllers.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The HUD: experience bar and level, attack bar, and the player's energy bar.
/// </summary>
public class EventHandler : MonoBehaviour
{
    public Image expBar;
    public Text lbl_level;
    public Image attackBar;
    public Image energyBar;

    // Four hits fill the attack bar; a full energy bar lasts 20 s of running.
    private float attackBarStep = 0.25f;
    private float energyDrainPerSecond = 0.05f;
    private bool isPlayerRunning;
    private PlayerController playerController;
    private PlayerAnimationController playerAnimationController;

    void Start()
    {
        GameObject player = GameObject.FindWithTag("Player");
        playerController = player.GetComponent<PlayerController>();
        playerAnimationController = player.GetComponent<PlayerAnimationController>();
        attackBar.fillAmount = 0;
    }

    void Update()
    {
        if (isPlayerRunning)
        {
            // The drain is scaled by frame time and clamped at zero, and nothing here refills it
            // except the two full-refill methods.
            energyBar.fillAmount = Mathf.Max(0, energyBar.fillAmount - energyDrainPerSecond * Time.deltaTime);
        }
    }

    public bool IsChargeAttackInProgress
    {
        // Valid only after Start has found the player. It is true only when IsAttack1 is set and
        // the player reports an attack.
        get { return playerAnimationController.animAccess.GetBool("IsAttack1") && playerController.getAttackStatus(); }
    }

    public void expGain(float fraction, int level)
    {
        expBar.fillAmount = fraction;
        lbl_level.text = "Level: " + level;
    }

    public void chargeAttackBar()
    {
        // 0, 0.25, 0.5, 0.75, 1; a fifth call stays at 1.
        attackBar.fillAmount = Mathf.Min(1, attackBar.fillAmount + attackBarStep);
    }

    public void setPlayerRunStatus(bool isRunning)
    {
        isPlayerRunning = isRunning;
    }

    public void setFullStatsOnLevelUp()
    {
        energyBar.fillAmount = 1;
    }

    public void setPlayerStatsOnSleep()
    {
        energyBar.fillAmount = 1;
    }
}

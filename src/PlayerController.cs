/*
 * Drives the player animal from joystick input on each physics step. It moves and turns the
 * Rigidbody with one scheme for normal play and a slower one when Variables.isStealth is set. The
 * attack, charge attack, eat, drink and hit methods set isBusy, which stops all movement until
 * setFree clears the action flags; some schedule setFree with Invoke after a fixed delay. Trigger
 * callbacks handle power-up pickups and water: being in water lowers upPosition, which Update
 * forces onto the player's height every frame, and spawns throttled splash effects. LateUpdate
 * fades the background music between run and idle levels and eases EmptyBody between two local
 * positions, while setSupportRun and setSupportWalk pass the run state on to up to two support
 * animals.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour
{
    /// <summary>
    /// Found by tag in Start; FixedUpdate looks it up again while it is null,
    /// UserPrefs.accelerometerFactor is 2 and isLevelFinished is false.
    /// </summary>
    private EasyMobileJoystick joyStick;
    private EventHandler HUDMenu;
    private PlayerAnimationController playerAnimationController;
    private Transform playerTransform;
    private Rigidbody playerRigidBody;

    /// <summary>
    /// Found by name in Start; LateUpdate eases its localPosition toward emptyBodyAttackingPosition
    /// or emptyBodyOriginalPosition, depending on changeEmptyBody.
    /// </summary>
    private GameObject emptyBody;
    private GameObject supportAnimal1;
    private GameObject supportAnimal2;
    private SupportController supportController1;
    private SupportController supportController2;
    private ParticleSystem runningEffect1;
    private ParticleSystem runningEffect2;
    private GameObject sleepEffect;
    private GameObject levelUpEffect;
    private GameObject waterSplashEffect;
    private GameObject attackBuffEffect;
    private GameObject stealth1UpEffect;

    private Vector3 rotationY;
    /// <summary>
    /// Last value computed by playerSpeed; anything above 0.5 turns isRun on.
    /// </summary>
    private float speedAdjust;
    /// <summary>
    /// Minimum seconds between water splash effects while running or walking, measured from
    /// waterSplashTimeStamp, which both cases share.
    /// </summary>
    private float waterSplashRunInterval;
    private float waterSplashWalkInterval;
    private float waterSplashTimeStamp;
    private float waterSplashHeight;
    private float attackRadius;
    private float eatRadius;
    /// <summary>
    /// Speeds in world units per second, multiplied by the joystick's absolute y; backWalkSpeed is
    /// negative, so it moves the player against transform.forward.
    /// </summary>
    private float runSpeed;
    private float walkSpeed;
    private float backWalkSpeed;
    private float stealthWalkSpeed;
    /// <summary>
    /// Degrees of turn per FixedUpdate step, not scaled by deltaTime, so the turn rate follows the
    /// physics step rate.
    /// </summary>
    private float walkTurnSpeed;
    private float runTurnSpeed;
    private float hitTime;
    private bool isLevelFinished;
    /// <summary>
    /// While true, FixedUpdate skips both navigation methods, and every action method refuses to
    /// start; setFree clears it.
    /// </summary>
    private bool isBusy;
    private bool isRun;
    private bool isAttack;
    private bool isEat;
    private bool isDrink;
    private bool isdead;
    /// <summary>
    /// Remembers the run state last sent to the support animals, so setRun is called only when that
    /// state changes.
    /// </summary>
    private bool isSupportRun;

    private float waterSplashSoundPlayTime;
    private float waterSplashSoundTimeStamp;
    private GameObject manager;
    /// <summary>
    /// Set to false by any joystick movement in navigation; while true, LateUpdate eases EmptyBody
    /// toward the attacking position.
    /// </summary>
    private bool changeEmptyBody;
    /// <summary>
    /// isStartedRunning and isStartedIdle are set as a pair in opposite states, so only one music
    /// fade in LateUpdate is active at a time.
    /// </summary>
    private bool isStartedRunning;
    private bool isStartedIdle;
    private bool isOnWater;
    private Vector3 emptyBodyAttackingPosition;
    private Quaternion emptyBodyAttackingRotation;
    private Vector3 emptyBodyOriginalPosition;
    private Quaternion emptyBodyOriginalRotation;
    /// <summary>
    /// Fixed world y that Update applies every frame; the water triggers switch it between the dry
    /// and the wet height.
    /// </summary>
    private float upPosition;

    public bool ChangeEmptyBody
    {
        get { return changeEmptyBody; }
        set { changeEmptyBody = value; }  
    }

    /// <summary>
    /// Caches components and loads effect prefabs by Resources path. It also sets every tuning
    /// value, so any method that reads them depends on Start having run first.
    /// </summary>
    private void Start()
    {
        if (!Constants.PlayFirstTime)
        {
            Constants.PlayFirstTime = true;
            SingeltonBase<GAManager>.Instance.LogDesignEvent("Tutorial::LevelStartFirstTime");
        }
        joyStick = GameObject.FindWithTag("Joystick").GetComponent<EasyMobileJoystick>();
        playerAnimationController = GetComponent<PlayerAnimationController>();
        playerTransform = transform;
        playerRigidBody = GetComponent<Rigidbody>();
        runningEffect1 = transform.FindChild("DustEffectFront").GetComponent<ParticleSystem>();
        runningEffect2 = transform.FindChild("DustEffectBack").GetComponent<ParticleSystem>();
        sleepEffect = Resources.Load("Effects/SleepEffect") as GameObject;
        attackBuffEffect = Resources.Load("Effects/AttackBuffEffect") as GameObject;
        waterSplashEffect = Resources.Load("Effects/WaterSplashEffect") as GameObject;
        levelUpEffect = Resources.Load("Effects/LevelUpEffect") as GameObject;
        stealth1UpEffect = Resources.Load("Effects/Stealth1UpEffect") as GameObject;
        emptyBody = GameObject.Find("EmptyBody");
        HUDMenu = GameObject.FindWithTag("Manager").GetComponent<EventHandler>();
        manager = GameObject.FindGameObjectWithTag("Manager");
        // Rotates EmptyBody before its local pose is recorded below, so the rotation becomes part
        // of the stored original state.
        emptyBody.transform.Rotate(16.96132f, 180, 0);
        playerAnimationController.idleAnimation();
        attackRadius = 3f;
        eatRadius = 2.7f;
        runSpeed = 7.5f;
        walkSpeed = 1.5f;
        backWalkSpeed = -1.1f;
        stealthWalkSpeed = 1.8f;
        walkTurnSpeed = 0.5f;
        runTurnSpeed = 0.7f;
        waterSplashRunInterval = 0.05f;
        waterSplashWalkInterval = 0.2f;
        waterSplashTimeStamp = Time.time;
        waterSplashHeight = 0.08f;
        waterSplashSoundTimeStamp = Time.time;
        isLevelFinished = false;
        isBusy = false;
        isRun = false;
        isAttack = false;
        isEat = false;
        isDrink = false;
        isdead = false;
        waterSplashSoundPlayTime = 1.2f;
        changeEmptyBody = false;
        isStartedRunning = false;
        isStartedIdle = false;
        isOnWater = false;
        emptyBodyOriginalPosition = emptyBody.transform.localPosition;
        emptyBodyOriginalRotation = emptyBody.transform.localRotation;
        emptyBodyAttackingPosition = new Vector3(-0.13f, 1.91f, -1.83f);
        // Same dry-ground height that OnTriggerExit restores.
        upPosition = -1.227309f;
    }

    private void Update()
    {
        // Pins the height every frame regardless of physics, so MovePosition only changes x and z
        // in effect; for example, entering water moves the player down to y = -1.524 on the next
        // frame.
        transform.position = new Vector3(transform.position.x, upPosition, transform.position.z);
    }

    private void FixedUpdate()
    {
        if (joyStick == null && UserPrefs.accelerometerFactor == 2 && !isLevelFinished)
        {
            joyStick = GameObject.FindWithTag("Joystick").GetComponent<EasyMobileJoystick>();
        }
        // supportAnimalCheck refreshes both animals at once; when a UserPrefs flag is off its
        // field stays null, so the check runs again on every step.
        if (supportAnimal1 == null)
        {
            supportAnimalCheck();
        }
        if (supportAnimal2 == null)
        {
            supportAnimalCheck();
        }
        // Being dead or busy blocks both movement schemes; the stealth flag only chooses which
        // scheme runs.
        if (!isdead && !isBusy && !Variables.isStealth)
        {
            navigation();
        }
        else if (Variables.isStealth && !isBusy && !isdead)
        {
            stealthNavigation();
        }
    }

    void LateUpdate()
    {
        // Each frame, Lerp moves the volume a deltaTime fraction of the remaining gap; for
        // example, from 1.0 with deltaTime 0.02 it goes to 1.0 + (0.2 - 1.0) * 0.02 = 0.984.
        if (isStartedRunning)
        {
            GameObject backGroundMusic = SingeltonBase<SoundManager>.Instance.gameObject;
            if (backGroundMusic.GetComponent<AudioSource>().volume >= 0.2f)
            {
                backGroundMusic.GetComponent<AudioSource>().volume = Mathf.Lerp(backGroundMusic.GetComponent<AudioSource>().volume, 0.2f, Time.deltaTime);
            }
        }
        if (isStartedIdle)
        {
            GameObject backGroundMusic = SingeltonBase<SoundManager>.Instance.gameObject;
            if (backGroundMusic.GetComponent<AudioSource>().volume < 0.5f)
            {
                backGroundMusic.GetComponent<AudioSource>().volume = Mathf.Lerp(backGroundMusic.GetComponent<AudioSource>().volume, 0.5f, Time.deltaTime);
            }
        }
        if (changeEmptyBody)
        {
            // Lerp with Time.deltaTime * 2 closes a fixed share of the remaining distance each
            // frame, so the motion slows as the body nears its target.
            if (emptyBody.transform.localPosition != emptyBodyAttackingPosition)
            {
                emptyBody.transform.localPosition = Vector3.Lerp(emptyBody.transform.localPosition, emptyBodyAttackingPosition, Time.deltaTime * 2f);
            }
        } 
        else
        {
            if (emptyBody.transform.localPosition != emptyBodyOriginalPosition) 
            {
                 emptyBody.transform.localPosition = Vector3.Lerp(emptyBody.transform.localPosition, emptyBodyOriginalPosition, Time.deltaTime * 2f);
            }
        }
    }

    /// <summary>
    /// Assigns only the animals enabled in UserPrefs, and expects an object with the matching tag
    /// to exist for each one; FindWithTag returning null would make GetComponent fail.
    /// </summary>
    public void supportAnimalCheck()
    {
        if (UserPrefs.supportAnimal1)
        {
            supportAnimal1 = GameObject.FindWithTag("SupportPlayer1");
            supportController1 = supportAnimal1.GetComponent<SupportController>();
        }
        if (UserPrefs.supportAnimal2)
        {
            supportAnimal2 = GameObject.FindWithTag("SupportPlayer2");
            supportController2 = supportAnimal2.GetComponent<SupportController>();
        }
    }

    /// <summary>
    /// Refreshes only the support slot named by child_ID; values other than 1 or 2 do nothing.
    /// </summary>
    public void supportMatedAnimalCheck(int child_ID)
    {
        if (child_ID.Equals(1))
        {
            supportAnimal1 = GameObject.FindWithTag("SupportPlayer1");
            supportController1 = supportAnimal1.GetComponent<SupportController>();
        }
        if (child_ID.Equals(2))
        {
            supportAnimal2 = GameObject.FindWithTag("SupportPlayer2");
            supportController2 = supportAnimal2.GetComponent<SupportController>();
        }
    }
    /// <summary>
    /// The dead zone is asymmetric: y from -0.1 to 0.05 and x from -0.1 to 0.1. For example, y =
    /// 0.03 with x = 0.5 skips the idle, forward and backward branches but still turns in place
    /// below.
    /// </summary>
    private void navigation()
    {
        // Handel Idle
        if ((joyStick.position.y > -0.1f && joyStick.position.y < 0.05f) && (joyStick.position.x > -0.1f && joyStick.position.x < 0.1f))
        {
            // Idle setup runs only on the switch into idle, but the HUD run status is reset on
            // every step spent there.
            if (!playerAnimationController.animAccess.GetBool("IsIdle"))
            {
                playerAnimationController.idleAnimation();
                setSupportWalk();
                if (!isStartedIdle)
                {
                    isStartedRunning = false;
                    isStartedIdle = true;
                    // The idle latch makes the MUTERUNNING state change fire once per stop instead
                    // of on every physics step.
                    SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.MUTERUNNING);
                }
            }
            HUDMenu.setPlayerRunStatus(false);
        } 
        // Handel Forward
        else if (joyStick.position.y > 0.05f)
        {
            // Runs once per Constants.MoveFirstTime reset, and moves the tutorial on only from its
            // first step when the tutorial is not yet done.
            if (!Constants.MoveFirstTime)
            {
                Constants.MoveFirstTime = true;
                SingeltonBase<GAManager>.Instance.LogDesignEvent("Tutorial::MoveFoxFirstTime");
                if (UserPrefs.tutorialLevel == 0 && !UserPrefs.tutorialDone)
                {
                    UserPrefs.tutorialLevel++;
                    UserPrefs.tutorialLevelCheck = UserPrefs.tutorialLevel;
                    UserPrefs.Save();
                    TutorialScript.instance.NextTut();
                }
            }
            if (!playerAnimationController.animAccess.GetBool("IsLocomotion"))
            {
                playerAnimationController.locomotionAnimation();
            }
            playerAnimationController.adjustLocomotionDirection(0.1f, 1f, 0.6f, 1, joyStick.position.y);
            if (isRun)
            {
                setSupportRun();
                HUDMenu.setPlayerRunStatus(true);
                // Displacement per step is forward * deltaTime * speed * |y|; with runSpeed 7.5, y
                // = 0.8 and deltaTime 0.02, that is 0.12 units.
                playerRigidBody.MovePosition(playerTransform.position + (transform.forward * Time.deltaTime * runSpeed * Mathf.Abs(joyStick.position.y)));
                changeEmptyBody = false;
                if (!isStartedRunning)
                {
                    isStartedRunning = true;
                    isStartedIdle = false;
                    SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.RUNNING);
                }
            }
            else
            {
                setSupportWalk();
                changeEmptyBody = false;
                HUDMenu.setPlayerRunStatus(false);
                playerRigidBody.MovePosition(playerTransform.position + (transform.forward * Time.deltaTime * walkSpeed * Mathf.Abs(joyStick.position.y)));
            }
        } 
        // Handel Backward
        else if (joyStick.position.y < -0.1f )        
        {
            if (!playerAnimationController.animAccess.GetBool("IsLocomotion"))
            {
                playerAnimationController.locomotionAnimation();
            }
            setSupportWalk();
            changeEmptyBody = false;
            playerAnimationController.adjustLocomotionDirection(-1f, -0.1f, 0f, 0.4f, joyStick.position.y);
            HUDMenu.setPlayerRunStatus(false);
            // backWalkSpeed is already negative, so multiplying by |y| keeps the step pointed
            // backward.
            playerRigidBody.MovePosition(playerTransform.position + (transform.forward * Time.deltaTime * backWalkSpeed * Mathf.Abs(joyStick.position.y)));
        }
        // Handle Turn 
        if (joyStick.position.x > -0.1f && joyStick.position.x < 0.1f && joyStick.position.y > 0.05f)
        {
                // Multiplying by 0 gives a zero Euler angle, so the heading stays as it is while
                // the stick points nearly straight ahead.
                playerRigidBody.MoveRotation(playerTransform.rotation * Quaternion.Euler((rotationY.normalized * 0f) * UtilityFunctions.scale(0.1f, 1f, 0.5f, 1, Mathf.Abs(joyStick.position.x))));
        }
        // Handle Normal Turn
        else if (joyStick.position.x > 0.1f || joyStick.position.x < -0.1f)
        {
            // Handle Activation of Pose Anims after doing some Locomotion.
            if (!playerAnimationController.animAccess.GetBool("IsLocomotion"))
            {
                playerAnimationController.locomotionAnimation();
            }
            if (isRun)
            {
                // Normalizing (0, x, 0) keeps only the sign of x, so direction comes from the sign
                // and magnitude from runTurnSpeed times the UtilityFunctions.scale result for |x|.
                rotationY.Set(0, joyStick.position.x, 0);
                playerRigidBody.MoveRotation(playerTransform.rotation * Quaternion.Euler((rotationY.normalized * runTurnSpeed) * UtilityFunctions.scale(0.1f, 1f, 0.5f, 1, Mathf.Abs(joyStick.position.x))));
            }
            else
            {
                rotationY.Set(0, joyStick.position.x, 0);
                playerRigidBody.MoveRotation(playerTransform.rotation * Quaternion.Euler((rotationY.normalized * walkTurnSpeed) * UtilityFunctions.scale(0.1f, 1f, 0.5f, 1, Mathf.Abs(joyStick.position.x))));
            } 
        }
    }

    /// <summary>
    /// Same shape as navigation, but animation, HUD and support updates run only on entering a
    /// state, stealth has no run speed, and its turn dead zone is narrower (±0.05).
    /// </summary>
    private void stealthNavigation()
    {
        // Handel Idle
        if ((joyStick.position.y > -0.1f && joyStick.position.y < 0.05f) && (joyStick.position.x > -0.1f && joyStick.position.x < 0.1f))
        {
            if (!playerAnimationController.animAccess.GetBool("IsStealthIdle"))
            {
                playerAnimationController.stealthIdleAnimation();
                setSupportWalk();
                HUDMenu.setPlayerRunStatus(false);
            }
        }
        // Handel Forward
        else if (joyStick.position.y > 0.05f)
        {
            if (!playerAnimationController.animAccess.GetBool("IsStealthLocomotion"))
            {
                playerAnimationController.stealthLocomotionAnimation();
                // The speed is set only when stealth locomotion starts, so it reflects the stick's
                // y at that moment, not later changes.
                playerAnimationController.adjustLocomotionSpeed(0.1f, 1, 0.75f, 1f, joyStick.position.y);
                HUDMenu.setPlayerRunStatus(false);
                setSupportWalk();
            } 
            playerRigidBody.MovePosition(playerTransform.position + (transform.forward * Time.deltaTime * stealthWalkSpeed * Mathf.Abs(joyStick.position.y)));

        }
        // Handel Backward
        else if (joyStick.position.y < -0.1f)        
        {
            if (!playerAnimationController.animAccess.GetBool("IsStealthLocomotion"))
            {
                playerAnimationController.stealthLocomotionAnimation();
                playerAnimationController.adjustLocomotionSpeed(-1f, -0.1f, 0f, 0.25f, joyStick.position.y);
                HUDMenu.setPlayerRunStatus(false);
                setSupportWalk();
            }
            // Unlike normal backward walking, stealth reverses at the same 1.8 magnitude it uses
            // forward.
            playerRigidBody.MovePosition(playerTransform.position + (transform.forward * Time.deltaTime * -stealthWalkSpeed * Mathf.Abs(joyStick.position.y)));
        }
        // Handle Turn
        if (joyStick.position.x > -0.05f && joyStick.position.x < 0.05f && joyStick.position.y > 0.05f)
        {
            // Zero-angle rotation, which holds the heading when the stick is nearly centred
            // horizontally while moving forward.
            playerRigidBody.MoveRotation(playerTransform.rotation * Quaternion.Euler((rotationY.normalized * 0f) * UtilityFunctions.scale(0.1f, 1f, 0.5f, 1, Mathf.Abs(joyStick.position.x))));
        }
        else if (joyStick.position.x > 0.05f || joyStick.position.x < -0.05f)
        {
            if (!playerAnimationController.animAccess.GetBool("IsStealthLocomotion"))
            {
                playerAnimationController.stealthLocomotionAnimation();
            }
            rotationY.Set(0, joyStick.position.x, 0);
            playerRigidBody.MoveRotation(playerTransform.rotation * Quaternion.Euler((rotationY.normalized * walkTurnSpeed) * UtilityFunctions.scale(0.1f, 1f, 0.5f, 1, Mathf.Abs(joyStick.position.x))));
        }
    }

    public void runEffectFront()
    {
        // Plays dust and running sound only when running, pushing the stick past 0.6 forward and
        // not standing in water.
        if (isRun && joyStick.position.y > 0.6f && !isOnWater)
        {
            runningEffect1.Play();
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.RUNNING);
            SingeltonBase<SoundManager>.Instance.playRunningSound();
        }
    }

    public void runEffectBack()
    {
        if (isRun && joyStick.position.y > 0.6f && !isOnWater)
        {
            runningEffect2.Play();
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.RUNNING);
            SingeltonBase<SoundManager>.Instance.playRunningSound();
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // A new buff spawns its effect object; an active buff instead has its timer reset on the
        // existing object tagged AttackBuff.
        if (other.CompareTag("AttackBuffItem"))
        {
            if (!Variables.isAttackBuff)
            {
                Instantiate(attackBuffEffect, playerTransform.position, attackBuffEffect.transform.rotation);
            }
            else
            {
                GameObject.FindWithTag("AttackBuff").GetComponent<AttackBuffEffectController>().resetAttackBuffTimer();
            }
            // The pickup's id and transform go to SpawnManager before the item is destroyed,
            // because its transform cannot be read afterwards.
            PowerUpBO powerUpBO = new PowerUpBO();
            powerUpBO.powerUpID = 0;
            powerUpBO.powerUpPosition = other.transform.position;
            powerUpBO.powerUpRotation = other.transform.rotation;
            GameObject.FindWithTag("Manager").GetComponent<SpawnManager>().savePowerUpTransform(powerUpBO);
            Destroy(other.gameObject);
            // Shows the notice only when no LevelAnimalUnlock popup is already present, so
            // repeated pickups do not stack popups.
            if (GameObject.FindWithTag("LevelAnimalUnlock") == null)
            {
                Variables.animalUnlock = false;
                Instantiate(Resources.Load("uGUIMenus/LevelAnimalUnlock"));
                GameObject.FindWithTag("lbl_LevelAnimalUnlock").GetComponent<Text>().text = "Attack Power activated.\n Attack damage enhanced.";
            }
        }
        if (other.CompareTag("StealthModeItem"))
        {
            // The stealth count stops at 5, but the item is still consumed and recorded even when
            // the count is full.
            if (UserPrefs.stealthCounter < 5)
            {
                GameObject.FindWithTag("Manager").GetComponent<StealthManager>().incrementStealthCount();
                GameObject.FindWithTag("Manager").GetComponent<StealthManager>().displayStealthLabelCount();
            }
            PowerUpBO powerUpBO = new PowerUpBO();
            powerUpBO.powerUpID = 1;
            powerUpBO.powerUpPosition = other.transform.position;
            powerUpBO.powerUpRotation = other.transform.rotation;
            GameObject.FindWithTag("Manager").GetComponent<SpawnManager>().savePowerUpTransform(powerUpBO);
            Instantiate(Resources.Load("Effects/StealthEffect3"), other.transform.position, Quaternion.identity);
            Destroy(other.gameObject);
            if (GameObject.FindWithTag("LevelAnimalUnlock") == null)
            {
                Variables.animalUnlock = false;
                Instantiate(Resources.Load("uGUIMenus/LevelAnimalUnlock"));
                GameObject.FindWithTag("lbl_LevelAnimalUnlock").GetComponent<Text>().text = "Stealth Power +1.\n Use stealth to silently kill preys.";
            }
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("WaterPlaneMesh"))
        {
            // Reapplied on every stay callback; Update then holds the player at this lower height
            // until OnTriggerExit restores it.
            upPosition = -1.524f;
            if (!isOnWater)
            {
                isOnWater = true;
            }
            // Splashes appear only during locomotion animation, at most every 0.05 s when running
            // and every 0.2 s when walking.
            if (isRun && playerAnimationController.animAccess.GetBool("IsLocomotion") && waterSplashTimeStamp + waterSplashRunInterval < Time.time)
            {
                waterSplashTimeStamp = Time.time;
                Vector3 particlePosition = new Vector3(playerTransform.position.x, playerTransform.position.y + waterSplashHeight, playerTransform.position.z);
                Instantiate(waterSplashEffect, particlePosition, Quaternion.identity);
            }
            else if (!isRun && playerAnimationController.animAccess.GetBool("IsLocomotion") && waterSplashTimeStamp + waterSplashWalkInterval < Time.time)
            {
                waterSplashTimeStamp = Time.time;
                Vector3 particlePosition = new Vector3(playerTransform.position.x, playerTransform.position.y + waterSplashHeight, playerTransform.position.z);
                Instantiate(waterSplashEffect, particlePosition, Quaternion.identity);
            }
            // The splash sound state is sent only while running, at most once per 1.2 s.
            if (isRun && waterSplashSoundTimeStamp + waterSplashSoundPlayTime < Time.time)
            {
                waterSplashSoundTimeStamp = Time.time;
                SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.WATERSPLASHSOUND);
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("WaterPlaneMesh"))
        {
            // Restores the dry height that Start sets.
            upPosition = -1.227309f;
            if (isOnWater)
            {
                isOnWater = false;
            }
        }
    }

    public bool getAttackStatus()
    {
        return isAttack;
    }
    public bool getDrinkStatus()
    {
        return isDrink;
    }
    public bool getEatStatus()
    {
        return isEat;
    }
    /// <summary>
    /// Calls setRun(false) only on a change from running, and only for slots enabled in UserPrefs,
    /// whose controllers supportAnimalCheck must have filled.
    /// </summary>
    private void setSupportWalk()
    {
        if (isSupportRun)
        {
            isSupportRun = false;
            if (UserPrefs.supportAnimal1)
            {
                supportController1.setRun(false);
            }
            if (UserPrefs.supportAnimal2)
            {
                supportController2.setRun(false);
            }

        }
    }

    private void setSupportRun()
    {
        if (!isSupportRun)
        {
            isSupportRun = true;
            if (UserPrefs.supportAnimal1)
            {
                supportController1.setRun(true);
            }
            if (UserPrefs.supportAnimal2)
            {
                supportController2.setRun(true);
            }
        }
    }

    public void setDeathStatus(bool status)
    {
        isdead = status;
    }

    public bool getDeathStatus()
    {
        return isdead;
    }

    private void ResetGame()
    {
        Application.LoadLevel("Wolf Sim Env_02");
    }

    public void playerSpeed(float initialSpeed, float finalSpeed, float speedTransitionSpeed)
    {
        // A single Lerp from finalSpeed toward initialSpeed with t = deltaTime *
        // speedTransitionSpeed; for example, 1, 0, 5 with deltaTime 0.02 gives 0 + (1 - 0) * 0.1 =
        // 0.1, so isRun becomes false.
        speedAdjust = Mathf.Lerp(finalSpeed, initialSpeed, Time.deltaTime * speedTransitionSpeed);
        playerAnimationController.adjustLocomotionSpeed(speedAdjust);
        if (speedAdjust > 0.5f)
        {
            isRun = true;
        }
        else
        {
            isRun = false;
        }
    }

    public void getHit()
    {
        // Ignored while dead or busy; otherwise movement is blocked for 0.7 s until setFree runs.
        if (!isdead && !isBusy)
        {
            playerAnimationController.hitAnimation();
            isBusy = true;
            Invoke("setFree", 0.7f);
        }
    }

    public void playerDrink()
    {
        if (!isBusy && !isdead)
        {
            // Nothing here schedules setFree, so the player stays busy, and drinking stays
            // flagged, until setFree is called.
            isBusy = true;
            isDrink = true;
            playerAnimationController.eatAnimation();
        }
    }

    public void playerEat()
    {
        if (!isBusy && !isdead)
        {
            isBusy = true;
            // Every eligible collider in the 2.7-unit sphere is handled, so several dead animals
            // in reach each get their own eatAnimal coroutine.
            Collider[] colliders = Physics.OverlapSphere(playerTransform.position, eatRadius);
            for (int i = 0; i < colliders.Length; i++)
            {
                if (colliders[i].CompareTag("Type1Animal"))
                {
                    // A live animal in reach is skipped; only bodies whose controller reports
                    // death count as food.
                    if (colliders[i].GetComponent<Type1NPCAnimalController>().getDeathStatus())
                    {
                        isEat = true;
                        playerAnimationController.eatAnimation();
                        // Handling amination sync with the sound.
                        StartCoroutine(eatAnimal(colliders[i].gameObject));
                    }
                }
                else if (colliders[i].CompareTag("Type2Animal"))
                {
                    if (colliders[i].GetComponent<Type2NPCAnimalController>().getDeathStatus())
                    {
                        isEat = true;
                        playerAnimationController.eatAnimation();
                        // Handling amination sync with the sound.
                        StartCoroutine(eatAnimal(colliders[i].gameObject));
                    }
                }
                else if (colliders[i].CompareTag("Type3Animal"))
                {
                    if (colliders[i].GetComponent<Type3NPCAnimalController>().getDeathStatus())
                    {
                        isEat = true;
                        playerAnimationController.eatAnimation();
                        // Handling amination sync with the sound.
                        StartCoroutine(eatAnimal(colliders[i].gameObject));
                    }
                }
                else if (colliders[i].CompareTag("DeadAnimal"))
                {
                    // Carrion needs no death check: the DeadAnimal tag alone qualifies it.
                    isEat = true;
                    playerAnimationController.eatAnimation();
                    // Handling amination sync with the sound.
                    StartCoroutine(eatAnimal(colliders[i].gameObject));
                }
                else if (colliders[i].CompareTag("Eatable"))
                {
                    // Eatable objects play the animation but start no coroutine, so nothing is
                    // consumed after the delay.
                    isEat = true;
                    playerAnimationController.eatAnimation();
                }
            }
            // With nothing edible in reach no eat animation calls setFree, so the player stays free.
            isBusy = isEat;
        }
    }

    public void playerAttack()
    {
        if (!isBusy && !isdead)
        {
            isBusy = true;
            isAttack = true;
            // Only the normal attack sets Variables.isAttackCage; the charged attack leaves it
            // alone.
            Variables.isAttackCage = true;
            playerAnimationController.attackAnimation();
            Invoke("setFree", 1.0f);
        }
    }

    public void playerChargeAttack()
    {
        if (!isBusy && !isdead)
        {
            isBusy = true;
            isAttack = true;
            playerAnimationController.chargedAttackAnimation();
            Invoke("setFree", 1.3f);
        }
    }

    public void chargeAttackEffect()
    {
        // Looks up the ChargeAttack child on every call instead of caching it.
        playerTransform.FindChild("ChargeAttack").GetComponent<ParticleSystem>().Play();
    }

    public void setFree()
    {
        // Drink completion shows a result: if a quest description is open, pending menu 4 is
        // unlocked on it; otherwise a congratulations menu appears for 5 seconds.
        if (isDrink)
        {
            if (GameObject.FindGameObjectWithTag("QuestPanel").GetComponent<QuestUIListener>().IsQuestDescriptionAlive)
            {
                GameObject.FindGameObjectWithTag("QuestDescription").GetComponent<InstantiatePendingMenu>().Unlock_menu = true;
                GameObject.FindGameObjectWithTag("QuestDescription").GetComponent<InstantiatePendingMenu>().Menu_Num = 4;
            }
            else
            {
                GameObject congratulationsMenu = Instantiate(Resources.Load("uGUIMenus/CongratulationsMenu")) as GameObject;
                Destroy(congratulationsMenu, 5);
            }
        }
        // Clears every action flag together, so whichever action made the player busy ends here.
        isBusy = false;
        isAttack = false;
        isEat = false;
        isDrink = false;
    }

    public IEnumerator eatAnimal(GameObject animal)
    {
        // The null and death checks run only before the 2.5 s wait, which keeps the body's removal
        // in step with the eating animation and sound.
        if (animal != null && !isdead)
        {
            yield return new WaitForSeconds(2.5f);
            if (animal.CompareTag("Type1Animal"))
            {
                animal.GetComponent<Type1NPCAnimalController>().bodyBeingEaten();
            }
            else if (animal.CompareTag("Type2Animal"))
            {
                animal.GetComponent<Type2NPCAnimalController>().bodyBeingEaten();
            }
            else if (animal.CompareTag("Type3Animal"))
            {
                animal.GetComponent<Type3NPCAnimalController>().bodyBeingEaten();
            }
            else if (animal.CompareTag("DeadAnimal"))
            {
                animal.GetComponent<CarrionController>().bodyBeingEaten();
            }
        }
    }

    public void SleepEffect()
    {
        GameObject.FindGameObjectWithTag("Manager").GetComponent<EventHandler>().setPlayerStatsOnSleep();
        SleepController.timeStamp = Time.time;
        GameObject congratulationsMenu = Instantiate(Resources.Load("uGUIMenus/CongratulationsMenu")) as GameObject;
        Destroy(congratulationsMenu, 5);
        DayNightController dayNightManager = GameObject.FindGameObjectWithTag("DayNightManager").GetComponent<DayNightController>();
        // Day, Dawn and Dusk all jump to night, and Night jumps to day; any other phase leaves the
        // time unchanged.
        if (dayNightManager.currentPhase.Equals(DayNightController.DayPhase.Day) || dayNightManager.currentPhase.Equals(DayNightController.DayPhase.Dawn) || dayNightManager.currentPhase.Equals(DayNightController.DayPhase.Dusk))
        {
            dayNightManager.SetNight();
        }
        else if (dayNightManager.currentPhase.Equals(DayNightController.DayPhase.Night))
        {
            dayNightManager.SetDay();
        }
        // The sleep effect appears 0.5 units above the player's position, using the prefab's own
        // rotation.
        Vector3 sleepEffectPosition = new Vector3(transform.position.x, transform.position.y + 0.5f, transform.position.z);
        Instantiate(sleepEffect, sleepEffectPosition, sleepEffect.transform.rotation);
    }

    public void PlayHitSound()
    {
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.HITSOUND);
    }
}

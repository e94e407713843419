using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// Holds the current sound state, which SoundManager plays, the game state and the level timer,
/// and asks the store for purchases.
/// </summary>
public class GameManager : SingeltonBase<GameManager>
{
    public enum SoundState
    {
        LEVELUPSOUND,
        MENUPLAYERSOUND,
        BUTTONCLICKSOUND,
        MUTESOUND,
        UNMUTESOUND,
        MUTEMUSIC,
        UNMUTEMUSIC,
        RUNNING,
        MUTERUNNING,
        WATERSPLASHSOUND,
        HITSOUND,
        QUESTCOMPLETIONSOUND
    }

    public enum GameState { GAMEPLAY, CRASHED, TIMEOVER }

    private SoundState currentSoundState;
    private GameState currentGameState = GameState.GAMEPLAY;
    private GameState previousGameState = GameState.GAMEPLAY;
    private float levelTime;

    void Awake()
    {
        levelTime = Constants.timePerLevel[UserPrefs.currentEpisode - 1, UserPrefs.currentLevel - 1];
    }

    void Update()
    {
        // The timer runs only in gameplay; at zero the level is over.
        if (currentGameState == GameState.GAMEPLAY)
        {
            levelTime -= Time.deltaTime;
            if (levelTime <= 0)
            {
                levelTime = 0;
                previousGameState = currentGameState;
                currentGameState = GameState.TIMEOVER;
                Debug.Log("Time over");
            }
        }
    }

    public SoundState GetSoundState()
    {
        return currentSoundState;
    }

    public void ChangeState(SoundState soundState)
    {
        currentSoundState = soundState;
        SingeltonBase<SoundManager>.Instance.PlaySound();
    }

    public void ChangeState(SoundState soundState, GameState gameState)
    {
        previousGameState = currentGameState;
        currentGameState = gameState;
        ChangeState(soundState);
    }

    public GameState GetPreviousGameState()
    {
        return previousGameState;
    }

    public void AddTime(float seconds)
    {
        levelTime += seconds;
    }

    /// <summary>
    /// A coin package's ID ends with its coins; the empty ID removes the ads. Nothing changes
    /// unless the store answers paid.
    /// </summary>
    public void PurchasePackage(string packageId)
    {
        if (!Billing.Purchase(packageId))
        {
            return;
        }
        // Any paid purchase removes the ads.
        UserPrefs.isIgnoreAds = true;
        if (packageId != string.Empty)
        {
            UserPrefs.totalCoins += int.Parse(Regex.Match(packageId, "[0-9]+$").Value);
        }
        StoreMenuListener store = FindObjectOfType<StoreMenuListener>();
        if (store != null)
        {
            store.Unlock(packageId);
        }
        UserPrefs.Save();
    }
}

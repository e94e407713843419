/*
 * Exposes public methods that other scripts can call by name. All but two have empty bodies, so
 * calling them has no effect. deliverAttack plays prey sound 22 only for an object named exactly
 * "MainCheetah". menuAnimationSound switches GameManager to the menu player sound state, then
 * plays it.
 */
using UnityEngine;

public class MainWolf : MonoBehaviour
{

    public void deliverAttackType2()
    {

    }

    public void playHowl()
    {

    }

    public void enableCollider()
    {
     
    }

    public void disableCollider()
    {
       
    }

    public void chargeAttackEffect()
    {
      
    }

    public void setSlowMotion()
    {
     
    }

    public void resetSlowMotion()
    {

    }

    public void enableTrails()
    {
     
    }

    public void disableTrails()
    {

    }

    public void deliverAttack()
    {
       if(gameObject.name.Equals("MainCheetah"))
        {
            SingeltonBase<SoundManager>.Instance.PlayPreySound(22);
        }
    }

    public void menuAnimationSound()
    {
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.MENUPLAYERSOUND);
        SingeltonBase<SoundManager>.Instance.PlaySound();
    }

}

/*
 * Plays one-shot sound effects. Each Sound method passes a Sounds value to MakeASound, which picks
 * the matching prefab field, creates a copy under this object and schedules it for destruction. S
 * is set in Awake for other scripts to call.
 */
using UnityEngine;
public class SoundManager : MonoBehaviour
{
    public static SoundManager S;
    public GameObject attack;
    public GameObject death;
    public GameObject lizard;
    public GameObject bonk;
    public GameObject oof;
    public GameObject jump;
    public GameObject knifeHit;
    public GameObject powerUp;


    private void Awake()
    {
        // There is no duplicate check, so each Awake overwrites S and the latest awakened instance
        // is the one used.
        S = this;
    }
    public void SoundAttack()
    {
        MakeASound(Sounds.attack);
    }

    public void SoundPowerUp()
    {
        MakeASound(Sounds.powerUp);
    }

    public void SoundKnifeHit()
    {
        MakeASound(Sounds.knifeHit);
    }

    public void SoundJump()
    {
        MakeASound(Sounds.jump);
    }

    public void SoundOof()
    {
        MakeASound(Sounds.oof);
    }

    public void SoundLizard()
    {
        MakeASound(Sounds.lizard);
    }

    public void SoundDeath()
    {
        MakeASound(Sounds.death);
    }

    public void SoundBonk()
    {
        MakeASound(Sounds.bonk);
    }

    public void MakeASound(Sounds sound_prefab)
    {
        // If the enum value has no case, or its prefab field is unassigned, sound stays null and
        // nothing is played.
        GameObject sound = null;

        switch (sound_prefab)
        { 
            case Sounds.attack:
                sound = attack;
                break;
            case Sounds.lizard:
                sound = lizard;
                break;
            case Sounds.death:
                sound = death;
                break;
            case Sounds.bonk:
                sound = bonk;
                break;
            case Sounds.oof:
                sound = oof;
                break;
            case Sounds.jump:
                sound = jump;
                break;
            case Sounds.powerUp:
                sound = powerUp;
                break;
            case Sounds.knifeHit:
                sound = knifeHit;
                break;
        }
        if (sound)
        {
            // The copy is parented to this object and removed after 10 seconds, so any clip longer
            // than that is cut off.
            Destroy(Instantiate(sound, this.transform), 10.0f);
        }
    }
}

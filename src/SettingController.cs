/*
 * Keeps the music, sound and vibration toggles in step with saved "ON"/"OFF" strings and with the
 * GameSave flags read elsewhere, such as by SoundController. OnEnable loads the saved states. Each
 * click handler flips its click flag and its GameSave flag, swaps the icon and saves the new
 * state. The music toggle also switches the background music controller directly.
 */
using UnityEngine;
using UnityEngine.UI;
public class SettingController : MonoBehaviour
{
    public bool isClick = false;
    public Animator animatorSetting;

    public Sprite spMusicON, spMusicOFF, spSoundON, spSoundOFF, spVibrateON, spVibrateOFF;
    public Image imgMusic, imgSound, imgVibrate;

    /// <summary>
    /// Each of these flags is true while its option is off, the inverse of the matching GameSave
    /// flag.
    /// </summary>
    public bool isClickMusic = false, isClickSound = false, isClickVibrate = false;

    public BGMController bgmCOntroller;
    private void OnEnable()
    {
        string _m = GameSave.ReadPlayerPrefebsString("CONTROL_MUSIC");
        // Music and sound change only for "ON" or "OFF"; any other stored value leaves the icon
        // and flag as they were. Vibration treats anything but "ON" as off.
        if (_m.Equals("ON"))
        {
            imgMusic.sprite = spMusicON;
            GameSave.isMusicON = true;
        }
        if(_m.Equals("OFF"))
        {
            imgMusic.sprite = spMusicOFF;
            GameSave.isMusicON = false;
        }
        string _s = GameSave.ReadPlayerPrefebsString("CONTROL_SOUND");
        if (_s.Equals("ON"))
        {
            imgSound.sprite = spSoundON;
            GameSave.isSoundON = true;
        }
        if (_s.Equals("OFF"))
        {
            imgSound.sprite = spSoundOFF;
            GameSave.isSoundON = false;
        }

        string _v = GameSave.ReadPlayerPrefebsString("CONTROL_VIBRATE");
        if (_v.Equals("ON"))
        {
            imgVibrate.sprite = spVibrateON;
            GameSave.isVibrateON = true;
        }
        else
        {
            imgVibrate.sprite = spVibrateOFF;
            GameSave.isVibrateON = false;
        }
        // The click flags start from the stored states, so the first click flips what is stored.
        isClickMusic = !GameSave.isMusicON;
        isClickSound = !GameSave.isSoundON;
        isClickVibrate = !GameSave.isVibrateON;
    }

    /// <summary>
    /// Each press alternates between the "open" and "close" animations.
    /// </summary>
    public void clickSetting()
    {
        isClick = !isClick;
        if(isClick)
        {
            animatorSetting.Play("open");
        }
        else
        {
            animatorSetting.Play("close");
        }
    }
    /// <summary>
    /// Flips isClick without playing an animation, so the next clickSetting plays the other
    /// animation.
    /// </summary>
    public void change()
    {
        isClick = !isClick;
    }
    public void clickMuci()
    {
        isClickMusic = !isClickMusic;
        GameSave.isMusicON = !GameSave.isMusicON;
        // isClickMusic being true means music was just turned off, so "OFF" is saved and the
        // background music is disabled.
        if (isClickMusic)
        {
            imgMusic.sprite = spMusicOFF;
            GameSave.WritePlayerPrefebsString("CONTROL_MUSIC", "OFF");
            bgmCOntroller.disable();
        }
        else
        {
            imgMusic.sprite = spMusicON;
            GameSave.WritePlayerPrefebsString("CONTROL_MUSIC", "ON");
            bgmCOntroller.enablee();
        }
    }
    public void clickSound()
    {
        isClickSound = !isClickSound;
        GameSave.isSoundON = !GameSave.isSoundON;
        string _notice = string.Empty;
        if (isClickSound)
        {
            imgSound.sprite = spSoundOFF;
            _notice = "OFF";
        }
        else
        {
            imgSound.sprite = spSoundON;
            _notice = "ON";
        }
        GameSave.WritePlayerPrefebsString("CONTROL_SOUND", _notice);
    }
    public void clickVibrate()
    {
        isClickVibrate = !isClickVibrate;
        GameSave.isVibrateON = !GameSave.isVibrateON;
        string _notice = string.Empty;
        if (isClickVibrate)
        {
            imgVibrate.sprite = spVibrateOFF;
            _notice = "OFF";
        }
        else
        {
            imgVibrate.sprite = spVibrateON;
            _notice = "ON";
        }
        GameSave.WritePlayerPrefebsString("CONTROL_VIBRATE", _notice);
    }
}

/*
 * Keeps the sound setting in the Music preference, where 0 means on and 1 means off, and mirrors
 * it on a toggle button's sprite and a background-music object. Coin and PlayerScript read the
 * same preference before playing their effects.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundManager : MonoBehaviour
{
    private static SoundManager _instance;

    public static SoundManager instance
    {
        get { return _instance; }
        set { _instance = value; }
    }

    public static SoundManager getInstance()
    {
        return _instance == null ? FindObjectOfType<SoundManager>() : _instance;
    }

    public Button SoundButton;
    /// <summary>
    /// Starts false, but CheckSound in Start overwrites it from the saved preference.
    /// </summary>
    private bool soundOn = false;
    public Sprite musicOn;
    public Sprite musicOff;
    public AudioSource left;

    private void Start()
    {
        left.Stop();
        CheckSound();
    }

    public void SoundHandle()
    {
        // Each call flips soundOn and saves the new state.
        soundOn = !soundOn;
        // Turning off writes 1 and hides the music object; turning on writes 0 and shows it.
        if (!soundOn)
        {
            PlayerPrefs.SetInt(Constants.Music, 1);
            SoundButton.image.sprite = musicOff;
            bgSound.SetActive(false);
        }
        else
        {
            PlayerPrefs.SetInt(Constants.Music, 0);
            SoundButton.image.sprite = musicOn;
            bgSound.SetActive(true);
        }
    }

    public GameObject bgSound;

    /// <summary>
    /// A missing preference reads as 0, so sound defaults to on; any value other than 0 or 1 leaves
    /// everything unchanged.
    /// </summary>
    public void CheckSound()
    {
        if (PlayerPrefs.GetInt(Constants.Music) == 1)
        {
            soundOn = false;
            SoundButton.image.sprite = musicOff;
            bgSound.SetActive(false);
        }
        else if (PlayerPrefs.GetInt(Constants.Music) == 0)
        {
            soundOn = true;
            SoundButton.image.sprite = musicOn;
            bgSound.SetActive(true);
        }
    }


    /// <summary>
    /// Plays the click on the left source only while the preference is 0.
    /// </summary>
    public void ButtonSound()
    {
        
        if (PlayerPrefs.GetInt(Constants.Music) == 0)
        {
            left.Play();
        }
        else
        {
            left.Stop();
        }
    }
}

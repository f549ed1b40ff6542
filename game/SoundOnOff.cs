/*
 * Keeps a saved sound on/off setting in PlayerPrefs, applies it to the global AudioListener volume
 * and shows the matching sprite on this object's Image; Awake seeds and applies the setting, and
 * SwitchSound toggles it.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundOnOff : MonoBehaviour
{
    public Sprite onTexture;
    public Sprite OffTexture;
    public SoundOnOff()
    {

    }
    // Use this for initialization
    void Awake()
    {
        FirstTimeSoundOn();
        CheckSound();
    }

    void FirstTimeSoundOn()
    {
        // GetInt returns 0 for a missing key, so this runs only on the first launch and defaults
        // sound to on.
        if (PlayerPrefs.GetInt("OneTimeSoundCheck") == 0)
        {
            PlayerPrefs.SetString("Sound", "On");
            PlayerPrefs.SetInt("OneTimeSoundCheck", 1);
            AudioListener.volume = 1;
        }
    }

    void CheckSound()
    {
        // Any stored value other than "On" counts as off.
        if (PlayerPrefs.GetString("Sound") != "On")
        {
            AudioListener.volume = 0;
            transform.GetComponent<Image>().sprite = OffTexture;
        }
        else
        {
            AudioListener.volume = 1;
            transform.GetComponent<Image>().sprite = onTexture;
        }
    }

    public void SwitchSound()
    {
        if (PlayerPrefs.GetString("Sound") != "On")
        {
            transform.GetComponent<Image>().sprite = onTexture;
            PlayerPrefs.SetString("Sound", "On");
            AudioListener.volume = 1;
        }
        else
        {
            AudioListener.volume = 0;
            transform.GetComponent<Image>().sprite = OffTexture;
            PlayerPrefs.SetString("Sound", "Off");
        }
    }


}

/*
 * Restores and changes the control-scheme and sound settings on the settings panel. Start reads
 * the saved Control and Sound values and calls the matching button handler. The ticks, RCC
 * steering flags and listener volume therefore go through the same code whether a setting is
 * loaded or clicked. Each handler shows its own indicator, hides the others and saves the choice.
 */
using UnityEngine;
using UnityEngine.UI;

public class setting : MonoBehaviour {

    public GameObject SoundOn;
    public GameObject SoundOf;

	public GameObject OnClickUI;
    public GameObject OnClickSteering;
    public GameObject OnClickTilt;

    public GameObject UITick;
    public GameObject SteeringTick;
    public GameObject TiltTick;
	void Start () {
	    // Control values 0, 1 and 2 select UI buttons, steering wheel and tilt. Any other value
	    // leaves the ticks and RCC flags unchanged.
	    if(PlayerPrefs.GetInt("Control") == 0){
            OnClickUiButton();
        }else if(PlayerPrefs.GetInt("Control") == 1){
            OnClickSteeringButton();
        }else if(PlayerPrefs.GetInt("Control") == 2){
            OnClickTiltButton();
        }

        // Sound 0 maps to volume 1 and Sound 1 to volume 0; any other value changes nothing.
        if (PlayerPrefs.GetInt("Sound") == 0)
        {
            OnClickSoundon();
        }else if (PlayerPrefs.GetInt("Sound") == 1)
        {
            OnClickSoundof();
        }

	}
	
	void Update () {
		
	}

    public void OnClickUiButton(){
        UITick.SetActive(true);
        SteeringTick.SetActive(false);
        TiltTick.SetActive(false);
        PlayerPrefs.SetInt("Control",0);
        RCC_Settings.Instance.useAccelerometerForSteering = false;
        RCC_Settings.Instance.useSteeringWheelForSteering = false;
    }

    public void OnClickSteeringButton()
    {
        UITick.SetActive(false);
        SteeringTick.SetActive(true);
        TiltTick.SetActive(false);
        PlayerPrefs.SetInt("Control", 1);
        RCC_Settings.Instance.useAccelerometerForSteering = false;
        RCC_Settings.Instance.useSteeringWheelForSteering = true;
    }

    public void OnClickTiltButton()
    {
        UITick.SetActive(false);
        SteeringTick.SetActive(false);
        TiltTick.SetActive(true);
        PlayerPrefs.SetInt("Control", 2);
        RCC_Settings.Instance.useAccelerometerForSteering = true;
        RCC_Settings.Instance.useSteeringWheelForSteering = false;
    }

    public void OnClickSoundon(){
        SoundOf.SetActive(true);
        SoundOn.SetActive(false);
        // AudioListener.volume is global, so this restores or mutes every sound in the game, not
        // only menu audio.
        AudioListener.volume = 1;
        PlayerPrefs.SetInt("Sound",0);
    }

    public void OnClickSoundof(){
        SoundOf.SetActive(false);
        SoundOn.SetActive(true);
        AudioListener.volume = 0;
        PlayerPrefs.SetInt("Sound",1);
    }


}

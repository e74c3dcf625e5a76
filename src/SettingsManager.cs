/*
 * Keeps sound and music volume settings in PlayerPrefs and mirrors them into SoundManager's global
 * volumes and the settings UI. Awake restores saved state, then routes both sliders to
 * OnSoundValueChanged, which the toggles also call after flipping a mute flag. A muted channel
 * sends 0 to SoundManager.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class SettingsManager : MonoBehaviour
{
	static private SettingsManager instance;
	/// <summary>
	/// Returns the first instance found in the scene, or creates a GameObject carrying one if none
	/// exists, and caches the result.
	/// </summary>
	static public	SettingsManager	Instance {
		get {
			if (instance == null) {
				instance = FindObjectOfType <SettingsManager>();
				if (instance == null)	instance = new GameObject ("SettingsManager", typeof (SettingsManager)).GetComponent <SettingsManager> ();
			}
			return instance;
		}
	}

	private bool soundOff, musicOff;
	public Sprite	iconSoundOn, iconSoundOff, iconMusicOn, iconMusicOff;

	public Image	soundIcon, musicIcon;

	[Header("GUI")]
	public Slider	soundSlider, musicSlider;
	public Text		licensesText;


	void Awake()
	{
		// Prefs load before the listeners are added, so LoadPlayerPrefs must push the values
		// itself.
		LoadPlayerPrefs ();

		soundSlider.onValueChanged.AddListener (delegate {OnSoundValueChanged (); });
		musicSlider.onValueChanged.AddListener (delegate {OnSoundValueChanged (); });
	}

	private void OnSoundValueChanged()
	{
		SoundManager.globalSoundsVolume = !soundOff ? soundSlider.value : 0;
		SoundManager.globalMusicVolume = !musicOff ? musicSlider.value : 0;
		// A muted slider is held at 0, so its saved volume is kept for the unmute.
		if (!soundOff) PlayerPrefs.SetFloat ("soundVolume", soundSlider.value);
		if (!musicOff) PlayerPrefs.SetFloat ("musicVolume", musicSlider.value);

		if (soundIcon) {
			soundIcon.sprite = !soundOff ? iconSoundOn : iconSoundOff;
			// Setting the slider fires onValueChanged again if the value changes; that second pass
			// stores nothing because the channel is muted.
			if (soundOff) soundSlider.value = 0;
		}
		if (musicIcon) {
			musicIcon.sprite = !musicOff ? iconMusicOn : iconMusicOff;
			if (musicOff) musicSlider.value = 0;
		}
	}

	private void LoadPlayerPrefs()
	{
		soundOff = PlayerPrefs.GetInt ("soundOff") != 0;
		musicOff = PlayerPrefs.GetInt ("musicOff") != 0;
		soundSlider.value = PlayerPrefs.GetFloat ("soundVolume", 1);
		musicSlider.value = PlayerPrefs.GetFloat ("musicVolume", 1);

		OnSoundValueChanged ();
	}

	public void ToggleMusic()
	{
		musicOff = !musicOff;
		PlayerPrefs.SetInt ("musicOff", musicOff ? 1 : 0);
		// Unmuting restores the saved volume, or 1 when none was stored.
		if (!musicOff) musicSlider.value = PlayerPrefs.GetFloat ("musicVolume", 1);
		OnSoundValueChanged ();
	}
	public void ToggleSound()
	{
		soundOff = !soundOff;
		PlayerPrefs.SetInt ("soundOff", soundOff ? 1 : 0);
		if (!soundOff) soundSlider.value = PlayerPrefs.GetFloat ("soundVolume", 1);
		OnSoundValueChanged ();
	}
}

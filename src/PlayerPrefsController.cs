/*
 * Holds the background music, sound effect and review settings in a lazily created singleton and
 * mirrors each change to PlayerPrefs. On first access it loads all three values, storing defaults
 * (music and effects on, review off) for any missing key. The toggle methods flip a value, save
 * it, then tell the matching audio controller to recheck its state.
 */
using UnityEngine;

public class PlayerPrefsController
{
	public AudioState bgMusicState;
	public AudioState soundEffectState;
	public ReviewState reviewState;
	
	
	private static PlayerPrefsController instance;
	/// <summary>
	/// These keys are built at construction from the current prefix, in the same form CYVETOPrefs
	/// uses. They are written through PlayerPrefs directly, so the Init check is skipped. An
	/// instance created before CYVETOPrefs.Init keeps the default prefix.
	/// </summary>
	private string Game_BGMusicState = CYVETOPrefs.cyvetoAppid+"_Game_BGMusicState";
	private string Game_SoundEffectState = CYVETOPrefs.cyvetoAppid+"_Game_SoundEffectState";
	private string Game_ReviewState = CYVETOPrefs.cyvetoAppid+"_Game_ReviewState";
	
	
	public static PlayerPrefsController Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new PlayerPrefsController();
				instance.GetAllPrefs();
			}
			return instance;
		}
	}
	
	private void GetAllPrefs()
	{
		if(PlayerPrefs.HasKey(Game_BGMusicState))
	    {
			bgMusicState = (AudioState)PlayerPrefs.GetInt(Game_BGMusicState);
	    }
		else
		{
			bgMusicState = AudioState.turnOn;
			PlayerPrefs.SetInt(Game_BGMusicState,(int)bgMusicState);
		}	
		
		if(PlayerPrefs.HasKey(Game_SoundEffectState))
	    {
			soundEffectState = (AudioState)PlayerPrefs.GetInt(Game_SoundEffectState);
	    }
		else
		{
			soundEffectState = AudioState.turnOn;
			PlayerPrefs.SetInt(Game_SoundEffectState,(int)soundEffectState);
		}	
		
		if(PlayerPrefs.HasKey(Game_ReviewState))
	    {
			reviewState = (ReviewState)PlayerPrefs.GetInt(Game_ReviewState);
	    }
		else
		{
			reviewState = ReviewState.Off;
			PlayerPrefs.SetInt(Game_ReviewState,(int)reviewState);
		}	
	}	
	
	public void ChangeBgMusicState()
	{
		if(bgMusicState == AudioState.turnOn)
		{
			bgMusicState = AudioState.turnOff;
		}else
		{
		    bgMusicState = AudioState.turnOn;
		}
		PlayerPrefs.SetInt(Game_BGMusicState,(int)bgMusicState);
		
		BackgroundMusicController.Instance.CheckBGMusicState();
	}

	public void ChangeSoundEffectState()
	{
		if(soundEffectState == AudioState.turnOn)
		{
			soundEffectState = AudioState.turnOff;
		}else
		{
		    soundEffectState = AudioState.turnOn;
		}
		Debug.Log(soundEffectState);
		PlayerPrefs.SetInt(Game_SoundEffectState,(int)soundEffectState);		
		
		EffectMusicController.Instance.CheckSoundEffectState();
	}
	
	public void ChangeReviewState()
	{
		// This only moves the value from Off to On; nothing here turns it back off.
		if(reviewState == ReviewState.Off)
		{
			reviewState = ReviewState.On;
			PlayerPrefs.SetInt(Game_ReviewState,(int)reviewState);			
		}
	}
}

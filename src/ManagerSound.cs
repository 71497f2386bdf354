/*
 * Keeps one persistent button-sound player across scenes. It adds a single AudioSource in Start
 * and plays the click and game-start clips through it as one-shots when sound is enabled.
 */
using System;
using UnityEngine;

[Serializable]
public class ManagerSound : MonoBehaviour
{
	public AudioClip btnClick;

	public AudioClip btnGameStart;

	private AudioSource soundManagerAS;

	public virtual void Awake()
	{
		int tagCount = GameObject.FindGameObjectsWithTag("GameSound").Length;
		if (tagCount == 2)
		{
			print("----------------------====== DELETE Sound ======-------------");
			UnityEngine.Object.Destroy(gameObject);
		}
		else
		{
			print("----------------------====== Sound ======-------------");
		}
	}

	public virtual void Start()
	{
		print("----------------------====== START Sound ======-------------");
		UnityEngine.Object.DontDestroyOnLoad(gameObject);
		InitializeSound();
	}

	public virtual void InitializeSound()
	{
		print("----------------------====== INITIALIZING Sound ======-------------");
		PlayBackgroundSound();
	}

	public virtual void Update()
	{
	}

	public virtual void PlayBackgroundSound()
	{
		soundManagerAS = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
		soundManagerAS.loop = true;
		// Maps the music volume v to 0 when v is 0, doubles it up to 0.5, and uses it unchanged
		// above that; for example, 0.3 gives 0.6 and 0.8 stays 0.8.
		soundManagerAS.volume = SettingsGame.GetMusicVolume() != 0 ? SettingsGame.GetMusicVolume() <= 0.5f ? SettingsGame.GetMusicVolume() * 2 : SettingsGame.GetMusicVolume() : 0;
	}

	public virtual void BtnClickSoundPlay()
	{
		if (SettingsGame.GetIsSound())
		{
			soundManagerAS.volume = SettingsGame.GetMusicVolume() != 0 ? SettingsGame.GetMusicVolume() <= 0.5f ? SettingsGame.GetMusicVolume() * 2 : SettingsGame.GetMusicVolume() : 0;
			soundManagerAS.PlayOneShot(btnClick);
		}
	}

	public virtual void BtnGameStartSoundPlay()
	{
		if (SettingsGame.GetIsSound())
		{
			// Unlike the click, this reuses whatever volume the source was last given.
			soundManagerAS.PlayOneShot(btnGameStart);
		}
	}

	public virtual void Main()
	{
	}
}

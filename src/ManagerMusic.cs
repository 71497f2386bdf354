/*
 * Keeps one music player alive across scene loads and drives two AudioSources it adds at start.
 * One is a looping background source that switches between the menu clip and the car clip, and the
 * other is a skid source for short one-shot effects. Awake drops a duplicate copy, and Start makes
 * the survivor persistent and builds both sources. Each play method reads the sound switch and
 * music volume from SettingsGame when it is called.
 */
using System;
using UnityEngine;

[Serializable]
public class ManagerMusic : MonoBehaviour
{
	public AudioClip backgroundMusic;

	public AudioClip backgroundMusicGamePlay;

	public AudioClip carMusic;

	public AudioClip skidMusic;

	private AudioSource backgroundMusicAS;

	private AudioSource backgroundMusicGamePlayAS;

	private AudioSource carMusicAS;

	private AudioSource skidMusicAS;

	[NonSerialized]
	public static float carSoundPitch;

	public virtual void Awake()
	{
		// Exactly two objects tagged GameMusic means a copy kept from an earlier scene already
		// exists, so this new one destroys itself; any other count keeps it.
		int tagCount = GameObject.FindGameObjectsWithTag("GameMusic").Length;
		if (tagCount == 2)
		{
			print("----------------------====== DELETE Music ======-------------");
			UnityEngine.Object.Destroy(gameObject);
		}
		else
		{
			print("----------------------====== Music ======-------------");
		}
	}

	public virtual void Start()
	{
		print("----------------------====== START Music ======-------------");
		UnityEngine.Object.DontDestroyOnLoad(gameObject);
		InitializeMusic();
	}

	public virtual void Update()
	{
	}

	/// <summary>
	/// Must run before any other playback method, since they all dereference the sources created
	/// here.
	/// </summary>
	public virtual void InitializeMusic()
	{
		print("----------------------====== INITIALIZING Music ======-------------");
		carSoundPitch = 0f;
		PlayBackgroundMusic();
		PlaySkiddingSound();
	}

	public virtual void PlayBackgroundMusic()
	{
		backgroundMusicAS = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
		backgroundMusicAS.loop = true;
		backgroundMusicAS.clip = backgroundMusic;
		backgroundMusicAS.playOnAwake = true;
		backgroundMusicAS.volume = SettingsGame.GetMusicVolume();
		PlayBgMusic();
	}

	public virtual void PlayBgMusic()
	{
		// The isPlaying check keeps a repeated call from restarting the track.
		if (SettingsGame.GetIsSound() && !backgroundMusicAS.isPlaying)
		{
			backgroundMusicAS.clip = backgroundMusic;
			backgroundMusicAS.volume = SettingsGame.GetMusicVolume();
			backgroundMusicAS.Play();
		}
	}

	public virtual void StopBgMusic()
	{
		if (backgroundMusicAS.isPlaying)
		{
			backgroundMusicAS.Pause();
		}
	}

	public virtual bool IsPlayingMusic()
	{
		return backgroundMusicAS.isPlaying;
	}

	/// <summary>
	/// flag 1 restarts the menu clip at pitch 1 and flag 2 restarts the car clip; any other value,
	/// or sound being off, leaves playback untouched.
	/// </summary>
	public virtual void ChangeBgMusic(int flag)
	{
		if (!SettingsGame.GetIsSound())
		{
			return;
		}
		if (flag == 1)
		{
			backgroundMusicAS.Stop();
			backgroundMusicAS.clip = backgroundMusic;
			backgroundMusicAS.pitch = 1f;
			backgroundMusicAS.volume = SettingsGame.GetMusicVolume();
			backgroundMusicAS.Play();
		}
		else
		{
			if (flag != 2)
			{
				return;
			}
			backgroundMusicAS.Stop();
			backgroundMusicAS.volume = 0f;
			backgroundMusicAS.clip = carMusic;
			backgroundMusicAS.volume = SettingsGame.GetMusicVolume();
			backgroundMusicAS.Play();
		}
	}

	public virtual void ChangeBgMusicVolume(float flag)
	{
		backgroundMusicAS.volume = flag;
	}

	public virtual void PlaySkiddingSound()
	{
		skidMusicAS = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
		skidMusicAS.loop = true;
		skidMusicAS.pitch = 0.7f;
		skidMusicAS.clip = skidMusic;
		skidMusicAS.volume = 0.1f;
	}

	public virtual void PlaySkidSound()
	{
		if (SettingsGame.GetIsSound())
		{
			skidMusicAS.volume = SettingsGame.GetMusicVolume();
			// PlayOneShot scales 0.03 by the source volume, so a music volume of 0.5 plays the
			// skid at 0.015.
			skidMusicAS.PlayOneShot(skidMusic, 0.03f);
		}
	}

	public virtual void Main()
	{
	}
}

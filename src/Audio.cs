using UnityEngine;

public class Audio : MonoBehaviour
{
	public static Audio instance;

	public enum Clips
	{
		Powerup,
		BreakWall,
		Fireball,
		Button,
		ButtonBuy
	}

	/// <summary>
	/// A looping sound held by its owner.
	/// </summary>
	public class Loop
	{
	}

	/// <summary>
	/// One clip for each value of Clips, in order.
	/// </summary>
	public AudioClip[] clips;

	private void Awake()
	{
		Audio.instance = this;
	}

	public void Play(Clips _clip, float _volume = 1f, float _pan = 0f)
	{
		AudioSource source = GetComponent<AudioSource>();
		source.panStereo = _pan;
		source.PlayOneShot(clips[(int)_clip], _volume * VolumeFilter.volumes[(int)_clip]);
	}
}

using UnityEngine;

/// <summary>
/// Plays one of its sounds, picked at random, until it is disabled.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class RandomSoundPlayer : MonoBehaviour
{
	public AudioClip[] m_Sounds;

	public void Enable()
	{
		audio.clip = m_Sounds[Random.Range(0, m_Sounds.Length)];
		audio.Play();
	}

	public void Disable()
	{
		audio.Stop();
	}
}

/*
 * Plays the assigned music at start and keeps this component alive across scene loads; other code
 * can pause or replay it.
 */
using UnityEngine;

public class Audio : MonoBehaviour {
	public AudioSource m_Music;
	void Start () {
		DontDestroyOnLoad (this);
		m_Music.Play();
	}
	public void StopSound(){
		m_Music.Pause();
	}
	public void PlaySound(){
		m_Music.Play();
	}
}

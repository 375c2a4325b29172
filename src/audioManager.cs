/*
 * Sets the global listener volume to full or mute from staticManager.soundMode at start and every
 * tenth frame.
 */
using UnityEngine;

public class audioManager : UnityEngine.MonoBehaviour
{
	private AudioListener[] aListner;

	private void Start()
	{
		aListner = FindObjectsOfType<AudioListener>();

		foreach(AudioListener a in aListner) {
			AudioListener.volume = staticManager.soundMode ? 1f : 0f;
		}
	}

	private void Update()
	{
		// A sound toggle takes effect within ten frames.
		if(Time.frameCount % 10 == 0)
		{
			foreach(AudioListener a in aListner) {
				AudioListener.volume = staticManager.soundMode ? 1f : 0f;
			}
		}
	}
}

/*
 * Declares animation and AI enums, and plays one randomly chosen clip from audios when the object
 * starts.
 */
using UnityEngine;

public enum AnimType{BlendToNew, Blend, Additive, CrossFade, PlayQueued_Additive, PlayQueued_Blend}
public enum AI{Default, dps, support, heal}
public enum AnimPlay{Play, PlayQueued, CrossFade}
public class soundRandomer : UnityEngine.MonoBehaviour
{
	public AudioClip[] audios;

	private void Start()
	{
		if(audios.Length > 0)
		{
			// The int overload excludes the maximum, so the index runs from 0 to Length-1.
			int rand = Random.Range(0, audios.Length);
			audio.PlayOneShot(audios[rand]);
		}
	}

}

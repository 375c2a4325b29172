/*
 * Cycles the Projector's _ShadowTex through the frames array at fps frames per second, going back
 * to the first frame after the last.
 */
using UnityEngine;

public class AnimatedProjector : MonoBehaviour
{
	public Texture2D[] frames;
	public float fps = 30.0f;

	private int frameIndex;
	private Projector projector;
	
	// Use this for initialization
	void Start ()
	{
		projector = GetComponent<Projector>();
		NextFrame();
		InvokeRepeating( "NextFrame", 1/fps, 1/fps );
	}
	
	void NextFrame ()
	{
		projector.material.SetTexture("_ShadowTex", frames[frameIndex] );
		frameIndex = (frameIndex + 1) % frames.Length;
	}
}

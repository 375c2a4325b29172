/*
 * Replays a two-clip animation test every frame while both clips are assigned. mainClip is started
 * by Play, PlayQueued or CrossFade, as mainAnimPlayMode selects, and secondClip is mixed in as
 * animType selects. The Blend and Additive modes set secondClip's blend mode and weight, then
 * blend it in over fadeLength seconds. The PlayQueued modes set the same values and queue
 * secondClip after what is playing.
 */
using UnityEngine;


public class testAnimationScripts : MonoBehaviour
{
	public AnimType			animType;
	public AnimPlay			mainAnimPlayMode;
	public AnimationClip	mainClip;   
	public AnimationClip	secondClip;
	public float			fadeLength = 0.20f;
	public float			weight	= 1.0f;
	
	void UpdateAnim(){
		// Higher layers take precedence, so secondClip on layer 2 overrides mainClip on layer 1
		// where both animate the same bones.
		animation[mainClip.name].layer = 1;
		animation[secondClip.name].layer = 2;
	}
	
	void Update()
	{
		if(mainClip != null && secondClip != null){
			UpdateAnim();
			if(mainAnimPlayMode == AnimPlay.Play){
				animation.Play(mainClip.name);
			}else if(mainAnimPlayMode == AnimPlay.PlayQueued){
				animation.PlayQueued(mainClip.name);
			}else if(mainAnimPlayMode == AnimPlay.CrossFade){
				animation.CrossFade(mainClip.name);
			}
			switch(animType)
			{
			case AnimType.CrossFade:
				animation.CrossFade(secondClip.name, fadeLength);
				break;
				
			case AnimType.BlendToNew:
				animation.Blend(secondClip.name, fadeLength);
				break;
				
			case AnimType.Blend:
                		animation[secondClip.name].blendMode = AnimationBlendMode.Blend;
                		animation[secondClip.name].weight = weight;
                		animation.Blend(secondClip.name, fadeLength);
                	break;
				
			case AnimType.Additive:
               		animation[secondClip.name].blendMode = AnimationBlendMode.Additive;
               		animation[secondClip.name].weight = weight;
               		animation.Blend(secondClip.name, fadeLength);
               	break;
			
			case AnimType.PlayQueued_Blend:
               		animation[secondClip.name].blendMode = AnimationBlendMode.Blend;
               		animation[secondClip.name].weight = weight;
               		animation.PlayQueued(secondClip.name);
               	break;
				
			case AnimType.PlayQueued_Additive:
               		animation[secondClip.name].blendMode = AnimationBlendMode.Additive;
               		animation[secondClip.name].weight = weight;
               		animation.PlayQueued(secondClip.name);
               	break;
			}            
		}
	}
}

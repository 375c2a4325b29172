/*
 * Forwards the local player's left mouse button to their current weapon as StartFire on press and
 * StopFire on release.
 */
using UnityEngine;

public class playerController : MonoBehaviour 
{
	
	public playerInfo info;
	public PlayerHealth health;
	private bool state;
	
	// Use this for initialization
	void Start () {
		// Only the owning client reads input; remote copies turn this component off.
		if(!info.view.isMine)
		{
			enabled = false;	
		}		
	}
	
	
	// Update is called once per frame
	void Update () 
	{
			
		// state stays true while the button is held, so each press and each release sends one
		// message.
		if(!state)
		{
			if(Input.GetMouseButtonDown(0) && GameManager.GameCanClickHere())
			{
				if(info.weapone!=null)
				{
					info.weapone.BroadcastMessage("StartFire",SendMessageOptions.DontRequireReceiver);
				}
				state = true;
			}	
		}
		else
		{
			if(Input.GetMouseButtonUp(0))
			{
				if(info.weapone!=null)
				{
					info.weapone.BroadcastMessage("StopFire",SendMessageOptions.DontRequireReceiver);				
				}
				state = false;
			}
		}
	
	}
	

	

}

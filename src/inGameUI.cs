/*
 * Each GUI pass draws character customization at window zero, otherwise the tutorial while its
 * saved flag is zero.
 */
using UnityEngine;

public class inGameUI : MonoBehaviour {
	
	public ChooseGUI choosegui;
	private int tutor;

	private void Start()
	{
		// Read only once, so later changes to the saved flag go unseen here.
		tutor = PlayerPrefs.GetInt("tutorial");

	}
	
	private void OnGUI () {
		if(inGUIScript.gameWindow == 0)
		{
			choosegui.DrowCharCastomization();
		}

		if(inGUIScript.gameWindow != 0 && tutor == 0)
		{
			choosegui.DrowTutorial();
		}

	}
}

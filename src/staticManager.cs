using UnityEngine;

public static class staticManager
{
	public static float battleTime = 600;
	public static bool soundMode = true;
	public static string version = "1.0";

	//damage of one hit for each weapon type, 4 burns
	public static int weaponeDmg(int type)
	{
		switch(type)
		{
		case 2: return 20;
		case 3: return 35;
		case 4: return 5;
		default: return 10;
		}
	}

	//Resources name of the weapon's model
	public static string weaponeVisual(int type)
	{
		if(type >= 2 && type <= 4) return "weapone" + type;
		return "none";
	}
}

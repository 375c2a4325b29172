/*
 * Packs a hit's team, weapon type, damage and shooter ID into one "|"-separated string and reads
 * the four fields back in that order.
 */
using UnityEngine;

public class weaponeDmg
{
	public int team;
	public int weaponeType;
	public int dmg;
	public int playerID;

	public string ToHash()
	{
		return team + "|" + weaponeType + "|" + dmg + "|" + playerID;
	}

	public static weaponeDmg fromHash(string hash)
	{
		string[] p = hash.Split('|');
		weaponeDmg wd = new weaponeDmg();
		wd.team = int.Parse(p[0]);
		wd.weaponeType = int.Parse(p[1]);
		wd.dmg = int.Parse(p[2]);
		wd.playerID = int.Parse(p[3]);
		return wd;
	}
}

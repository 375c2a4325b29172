/*
 * Checks capture points and synced state: what each photon view sends and reads, capture progress
 * and unlocking along the chain of points, line colours, the base zone killer and the dead zone.
 * Points reads the manager's PointActivators. State returns what PhotonServer recorded for a view,
 * and Read feeds values to SerializeView through a reading stream, as if they had arrived from the
 * room.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PointTests
{
	static PointActivator[] Points { get { return Game.Find<MainGameManager>().PointActivators; } }

	static object[] State(Component c) { return PhotonServer.State(c.GetComponent<PhotonView>()); }
	/// <summary>
	/// The false argument makes the stream a reading one, so SerializeView takes the given values
	/// in order.
	/// </summary>
	static void Read(Component c, params object[] data) { c.GetComponent<PhotonView>().SerializeView(new PhotonStream(false, data), new PhotonMessageInfo()); }

	[Fact]
	public void OwnedViewsSendTheirStateToTheRoomAndReadWhatTheyReceive()
	{
		Game.Map("team_mega");
		Game.Do("wait 0.5");
		// A master alone in the room sends no manager state, so State is null.
		Assert.Null(State(Game.Find<MainGameManager>()));
		Game.Map("team_mega", 3);
		Game.Do("wait 3");
		MainGameManager mgm = Game.Find<MainGameManager>();
		// With three other players it sends 2 and 1 for the teams and two zeros, and the sent time
		// may be up to 0.11 above the current gameTime because the timer runs on after sending.
		Assert.Equal(new object[] { 2, 1, 0, 0 }, State(mgm).Take(4));
		Assert.InRange((float)State(mgm)[4] - mgm.gameTime, 0, 0.11f);
		ZomboHP zombie = Game.Find<ZomboHP>();
		Assert.Equal(zombie.transform.position, State(zombie)[0]);
		Assert.Equal(zombie.Health, State(zombie)[2]);

		// Reading 5, 6, 1, 2, 100 must put the second value into BlueTeamNum and the fifth into
		// gameTime.
		Read(mgm, 5, 6, 1, 2, 100f);
		Assert.Equal(6, mgm.BlueTeamNum);
		Assert.Equal(100f, mgm.gameTime);
		// Point 0's state fed into point 1 must unlock point 1 for red only.
		Read(Points[1], State(Points[0]));
		Assert.True(Points[1].CanActivRed && !Points[1].CanActivBlue);
		// A box that reads 5 hides its item and counts down, so about 0.1 s later it sends between
		// 4.8 and 4.9.
		Read(Game.Find<weaponeBox>(), 5f);
		Game.Do("wait 0.1");
		Assert.False(GameObject.Find("weaponeBox").transform.GetChild(0).gameObject.activeSelf);
		Assert.InRange((float)State(Game.Find<weaponeBox>())[0], 4.8f, 4.9f);

		// The scene zombie is ours and sends its transform; the zombie given owner 99 sends
		// nothing, and fed our state it takes health 100 and moves partway from z 0 toward 30,
		// while ours stays put.
		GameObject mine = PhotonNetwork.InstantiateSceneObject("Zombie1", new Vector3(0, 0, 30), Quaternion.identity, 0, null);
		GameObject other = PhotonNetwork.Instantiate("Zombie1", Vector3.zero, Quaternion.identity, 0);
		other.GetComponent<PhotonView>().ownerId = 99;
		Game.Do("wait 0.1");
		Assert.Null(State(other.transform));
		Read(other.GetComponent<ZomboMovenment>(), State(mine.transform));
		Assert.Equal(100f, other.GetComponent<ZomboHP>().Health);
		Game.Do("wait 0.1");
		Assert.InRange(other.transform.position.z, 0.5f, 29);
		Assert.Equal(new Vector3(0, 0, 30), mine.transform.position);
	}

	[Fact]
	public void StandingInAPointCapturesItAndUnlocksTheNext()
	{
		Game.Map("team_mega");
		Game.Do("move -20 0 0", "wait 2");
		// About 0.2 after 2 s on point 0; markerFloat is 0.35 + 0.35 × fraction, so 0.2 gives
		// 0.42, and it sets the marker's y offset.
		Assert.InRange(Points[0].currentFraction, 0.19f, 0.22f);
		Assert.Equal(0.35f + 0.35f * Points[0].currentFraction, Points[0].markerFloat, 3);
		Assert.Equal(Points[0].markerFloat, Points[0].marker.material.mainTextureOffset.y);
		Assert.False(Points[1].CanActivRed);
		// After 11.5 s more the point is owned, point 1 unlocks for red, the marker turns red, and
		// the HUD label shows 1.
		Game.Do("wait 11.5");
		Assert.Equal(1, Points[0].Fraction);
		Assert.True(Points[1].CanActivRed);
		Assert.True(Points[0].marker_red.enabled && !Points[0].marker_white.enabled);
		Assert.True(Game.Shows("Label [905,16,50,50] 1"));
	}

	[Fact]
	public void LockedPointsAndOpposingPlayersHoldTheCapture()
	{
		Game.Map("team_mega");
		Game.Do("move 20 0 0", "wait 1");
		// Point 2 starts locked for mega, so standing on it leaves it at 0.
		Assert.Equal(0, Points[2].currentFraction);
		Points[0].currentFraction = 1;
		Points[2].currentFraction = -1;
		PhotonNetwork.InstantiateSceneObject("Player", new Vector3(0, 0, 1), Quaternion.identity, 0, null).GetComponent<playerInfo>().myTeam = -1;
		Game.Do("move 0 0 0", "wait 1");
		// With point 0 red and point 2 blue, point 1 is open to both teams, and a team -1 player
		// standing with the local player holds it at 0.
		Assert.True(Points[1].CanActivBlue && Points[1].CanActivRed);
		Assert.Equal(0, Points[1].currentFraction, 4);
	}

	[Fact]
	public void FallingBackIntoTheBandRelocksBothNeighbours()
	{
		Game.Map("team_mega");
		// Capturing point 1 unlocks point 2 for red; dropping to 0.5 keeps ownership 1, but -0.1
		// resets it to 0 and relocks both neighbours.
		Points[1].currentFraction = 1;
		Game.Do("wait 0.1");
		Assert.True(Points[2].CanActivRed);
		Points[1].currentFraction = 0.5f;
		Game.Do("wait 0.1");
		Assert.Equal(1, Points[1].Fraction);
		Points[1].currentFraction = -0.1f;
		Game.Do("wait 0.1");
		Assert.Equal(0, Points[1].Fraction);
		Assert.False(Points[2].CanActivRed || Points[0].CanActivBlue);
	}

	[Fact]
	public void LinesTakeTheColourOfTheirPoints()
	{
		Game.Map("team_mega");
		Transform[] lines = Game.Find<MainGameManager>().LineActivators;
		Points[0].currentFraction = 1;
		Points[2].currentFraction = -1;
		Game.Do("wait 0.6");
		Assert.Equal(0.7f, lines[0].GetComponentsInChildren<Renderer>()[0].material.mainTextureOffset.y);
		Assert.Equal(0f, lines[1].GetComponentsInChildren<Renderer>()[0].material.mainTextureOffset.y);
		Points[1].currentFraction = 1;
		Game.Do("wait 0.6");
		Assert.Equal(0.7f, lines[0].GetComponentsInChildren<Renderer>()[0].material.mainTextureOffset.y);
		Assert.Equal(0.35f, lines[1].GetComponentsInChildren<Renderer>()[0].material.mainTextureOffset.y);
	}

	[Fact]
	public void ActiveBaseKillerKillsZombiesAndEnemiesButNotFriends()
	{
		Game.Map("team_mega");
		BaseZoneKiller killer = Points[0].zoneKillers[0];
		Points[0].currentFraction = 1;
		Game.Do("move -20 0 2", "wait 0.5");
		// With point 0 red, the local mega player beside it turns on the first zone killer without
		// losing health.
		Assert.True(killer._setActive);
		Assert.True(killer.render[0].activeSelf);
		Assert.Equal(100, Game.Me.GetComponent<PlayerHealth>().Health);
		GameObject zombie = PhotonNetwork.InstantiateSceneObject("Zombie1", new Vector3(-19, 0, 0), Quaternion.identity, 0, null);
		Game.Bot(-1).transform.position = new Vector3(-22, 0, -2);
		Game.Do("wait 0.2");
		// A zombie and a blue bot that enter are removed within 0.2 s, the laser shows, and the
		// bot respawns at (30,0,0).
		Assert.True(zombie == null);
		Assert.True(killer.laser.activeSelf);
		Assert.Equal(new Vector3(30, 0, 0), Game.Bot(-1).transform.position);
	}

	[Fact]
	public void DeadZoneKillsAndRespawns()
	{
		Game.Map("team_ultra");
		// z 40 is the centre of the dead zone's gizmo cube; entering it counts one death and
		// respawns the ultra player at (30,0,0).
		Game.Do("move 0 0 40", "wait 0.1");
		Assert.Equal(1, Game.Stat("death"));
		Assert.Equal(new Vector3(30, 0, 0), Game.Me.transform.position);
	}
}

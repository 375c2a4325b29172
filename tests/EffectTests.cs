/*
 * Checks the game's sound, visual and animation side effects. Each test starts the host through
 * Game.Map or Game.Start and advances it with typed commands or Engine.Frame. It then reads scene
 * objects, recorded clip and animation calls, gizmo cubes or the screen lines kept by Engine.
 */
using UnityEngine;
using Xunit;

public class EffectTests
{
	[Fact]
	public void SoundFollowsTheSettingAndDeathsPlayAClip()
	{
		Game.Map("team_mega");
		// The button carries the current state as its label, so clicking Enabled sound mutes and
		// the volume reads 0 after the wait; the button then reads Muted sound, and clicking it
		// restores 1.
		Game.Do("key Escape", "click Enabled sound", "wait 0.4");
		Assert.Equal(0, AudioListener.volume);
		Game.Do("click Muted sound", "wait 0.4");
		Assert.Equal(1, AudioListener.volume);
		GameObject death = PhotonNetwork.InstantiateSceneObject("ZomboDeath", Vector3.zero, Quaternion.identity, 0, null);
		Game.Do("wait 0.1");
		// The scene-owned ZomboDeath object must have recorded exactly one played clip whose name
		// starts with zombo_death.
		Assert.StartsWith("zombo_death", Assert.Single(death.GetComponent<AudioSource>().played).name);
	}

	[Fact]
	public void ProjectorAnimatesAndPlanesFaceTheCamera()
	{
		Game.Map("team_mega");
		Material projector = Game.Find<Projector>().material;
		Texture shown = projector.GetTexture("_ShadowTex");
		Engine.Frame();
		// The shadow texture differs on the next frame and is back to the first one a frame later.
		Assert.NotEqual(shown, projector.GetTexture("_ShadowTex"));
		Engine.Frame();
		Assert.Equal(shown, projector.GetTexture("_ShadowTex"));
		Transform cam = Camera.main.transform;
		cam.LookAt(new Vector3(0, 5, 0));
		GameObject other = PhotonNetwork.Instantiate("Player", new Vector3(5, 0, 5), Quaternion.identity, 0);
		// Owner id 99 makes this player someone else's, so its name plate is shown and shares the
		// camera's forward, while the local player's own plate stays inactive.
		other.GetComponent<PhotonView>().ownerId = 99;
		Game.Do("wait 0.1");
		// GlowPlane is expected to point back at the camera, opposite its forward.
		Assert.Equal(-cam.forward, GameObject.Find("GlowPlane").transform.forward);
		Assert.Equal(cam.forward, other.transform.FindChild("name_plate").forward);
		Assert.False(Game.Me.transform.FindChild("name_plate").gameObject.activeSelf);
	}

	[Fact]
	public void TestAnimationPlaysMainAndSecondClips()
	{
		Game.Start();
		GameObject go = new GameObject("animated");
		Animation anim = go.AddComponent<Animation>();
		testAnimationScripts t = go.AddComponent<testAnimationScripts>();
		t.mainClip = new AnimationClip { name = "run" };
		t.secondClip = new AnimationClip { name = "shoot" };
		t.mainAnimPlayMode = AnimPlay.CrossFade;
		t.animType = AnimType.Additive;
		t.weight = 0.5f;
		Engine.Frame();
		// A single frame must record exactly these two calls in this order, and the second clip's
		// state must be additive on layer 2 with the weight set above.
		Assert.Equal(new[] { "CrossFade run 0.3", "Blend shoot 0.2 0.3" }, anim.played);
		Assert.Equal(2, anim["shoot"].layer);
		Assert.Equal(AnimationBlendMode.Additive, anim["shoot"].blendMode);
		Assert.Equal(0.5f, anim["shoot"].weight);
	}

	[Fact]
	public void ConsoleShowsTheLastLogAcrossScenes()
	{
		Game.Map();
		Debug.LogWarning("careful");
		Engine.Frame();
		// The logged warning and the stack line naming this test must appear together in one text
		// area at this rect.
		Assert.True(Game.Shows("TextArea [10,250,1920,300] careful\\nEffectTests:ConsoleShowsTheLastLogAcrossScenes()"));
	}

	[Fact]
	public void ZonesDrawTheirBoxesAsGizmos()
	{
		Game.Map();
		// Gizmos.cubes accumulates across draws, so it is cleared before both callbacks are sent;
		// the dead zone's cube must come first, then the base killer's.
		Gizmos.cubes.Clear();
		Game.Find<DeadZone>().SendMessage("OnDrawGizmos");
		Game.Find<BaseZoneKiller>().SendMessage("OnDrawGizmosSelected");
		Assert.Equal(new[] { "Cube (0.0, 0.0, 40.0) (10.0, 10.0, 10.0) RGBA(0.250, 0.000, 0.000, 0.150)",
			"Cube (-20.0, 0.0, 0.0) (8.0, 8.0, 8.0) RGBA(0.234, 0.000, 0.255, 0.750)" }, Gizmos.cubes);
	}
}

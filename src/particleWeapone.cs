/*
 * Turns each particle hit from a weapon's particle system into a damage message for the object it
 * struck.
 */
using UnityEngine;

public class particleWeapone : MonoBehaviour {
	
	public weaponeInfo wInfo;
	private ParticleSystem.CollisionEvent[] collisionEvents = new ParticleSystem.CollisionEvent[16];
	private float lastSoundTime;
	private float force = 1.0f;
	
	void OnParticleCollision(GameObject other)
	{
		
		// The buffer grows to the size the particle system reports as needed, so
		// GetCollisionEvents can fill it with every event.
		int safeLength = particleSystem.safeCollisionEventSize;
		if (collisionEvents.Length < safeLength)
			collisionEvents = new ParticleSystem.CollisionEvent[safeLength];
		

		int numCollisionEvents = particleSystem.GetCollisionEvents(other, collisionEvents);
		
		for(int i = 0; i < numCollisionEvents; i++)
		{
			if(Time.time > lastSoundTime+0.2f)
				{
					lastSoundTime = Time.time;
				}
			
			// One message is sent per collision event, so three particles hitting in one frame
			// deal damage three times; each carries team, weapon type, its damage and the
			// shooter's owner id.
			weaponeDmg wD = new weaponeDmg();
			wD.team = wInfo.team;
			wD.weaponeType = wInfo.type;		
			wD.dmg = staticManager.weaponeDmg(wD.weaponeType);
			wD.playerID = wInfo.pInfo.view.ownerId;
			
			other.BroadcastMessage("OnDamage", wD.ToHash(), SendMessageOptions.DontRequireReceiver);
		}	
	}
}

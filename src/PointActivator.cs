/*
 * Runs a capture point: on the master client, players standing in the trigger push a progress
 * value toward +1 (team 1) or -1 (team -1), and Photon serialization copies the state to the other
 * clients. Update maps progress to an owner of -1, 0 or 1, locks or unlocks the neighbouring
 * points in the chain, swaps the coloured marker sprite and drives the zone killers.
 */
using UnityEngine;

public class PointActivator : MonoBehaviour {

	public int Fraction;
	public float currentFraction;
	public Renderer marker;
	public Renderer cirquel;
	public float markerFloat = 0.35f;
	public PointActivator nextPointToBlue;
	public PointActivator nextPointToRed;
	public bool CanActivRed = true;
	public bool CanActivBlue = true;
	
	public SpriteRenderer marker_white;
	public SpriteRenderer marker_blue;
	public SpriteRenderer marker_red;

	public int ForTeam;
	public BaseZoneKiller[] zoneKillers;

	void Start(){
		// Replaces any inspector value for cirquel with the ring renderer found under this fixed
		// child path.
		cirquel = transform.FindChild ("energy_point").FindChild ("lines").FindChild ("energy_ring").renderer;
	}

	void OnTriggerStay(Collider other){
		if(PhotonNetwork.isMasterClient)
		if (other.GetComponent<playerInfo>()) {
			if (other.GetComponent<playerInfo> ().myTeam == 1 & CanActivRed) {
				if(currentFraction < 1f){
					// Each player collider inside adds 0.1 per second, so one player takes ten
					// seconds from neutral to 1 and two take five; because the check comes before
					// the add, the value can end slightly past 1.
					currentFraction += 0.1f * Time.deltaTime;
					markerFloat += 0.035f * Time.deltaTime;
				}
			}
			if (other.GetComponent<playerInfo> ().myTeam == -1 & CanActivBlue) {
				if(currentFraction > -1f){
					currentFraction -= 0.1f * Time.deltaTime;
					markerFloat -= 0.035f * Time.deltaTime;
				}
			}
		}
	}

	void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info){
		if(stream.isWriting){
			stream.SendNext(this.Fraction);
			stream.SendNext(this.currentFraction);
			stream.SendNext(this.markerFloat);
			stream.SendNext(this.CanActivRed);
			stream.SendNext(this.CanActivBlue);
		}else{
			// Reads must follow the same order and types as the writes above.
			this.Fraction = (int)stream.ReceiveNext();
			this.currentFraction = (float)stream.ReceiveNext();
			this.markerFloat = (float)stream.ReceiveNext();
			CanActivRed = (bool)stream.ReceiveNext();
			CanActivBlue = (bool)stream.ReceiveNext();
		}
	}

	void Update(){
		marker.material.mainTextureOffset = new Vector2(0.3f, markerFloat);
		cirquel.material.mainTextureOffset = new Vector2(0.3f, markerFloat);

		if (PhotonNetwork.isMasterClient) {
			// Between these bands, for example at 0.5, Fraction keeps its previous value, so a
			// point stays owned while it is pushed back toward neutral.
			if (currentFraction >= 1) {
				Fraction = 1;
				if (nextPointToRed != null){	nextPointToRed.CanActivRed = true;}
			} else
			if (currentFraction >= -0.1f && currentFraction <= 0.1f) {
				Fraction = 0;
				if (nextPointToRed != null){	nextPointToRed.CanActivRed = false;}
				if (nextPointToBlue != null){	nextPointToBlue.CanActivBlue = false;}
			} else
			if (currentFraction <= -1) {
				Fraction = -1;
				if (nextPointToBlue != null){	nextPointToBlue.CanActivBlue = true;}
			}
		}
		if (Time.frameCount % 100 == 0) {
			if (Fraction == -1) {
				marker_blue.enabled = true;
				marker_white.enabled = false;
				marker_red.enabled = false;
			} else if (Fraction == 0) {
				marker_blue.enabled = false;
				marker_white.enabled = true;
				marker_red.enabled = false;
			} else if (Fraction == 1) {
				marker_blue.enabled = false;
				marker_white.enabled = false;
				marker_red.enabled = true;
			}
		}
		if (zoneKillers.Length > 0) {
			foreach(BaseZoneKiller ba in zoneKillers){
				// Killers change only while the point is owned; with ForTeam -1 they are active
				// exactly when CanActivRed is false, and with ForTeam 1 when CanActivBlue is
				// false.
				if (ForTeam == -1 & Fraction != 0) {	ba._setActive = !CanActivRed;
				} else
				if (ForTeam == 1 & Fraction != 0) {		ba._setActive = !CanActivBlue;}
			}
		}
	}
}

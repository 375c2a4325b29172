/*
 * Turns this object each frame to face the same way as the main camera, and disables it when the
 * parent's view is owned locally.
 */
using UnityEngine;

public class lookTocamera : UnityEngine.MonoBehaviour
{
	private Transform cam, me;
	private PhotonView view;

	private void Start()
	{
		me = transform;
        cam = GameObject.Find("Main Camera").transform;
        view = me.parent.GetComponent<PhotonView>();
    }

	private void Update()
	{

		if (view!=null && view.isMine) {
			this.gameObject.SetActive(false);
		}
		// -Vector3.back is forward, so the object points along the camera's view direction.
		me.LookAt (me.position + cam.rotation * -Vector3.back,
                   cam.rotation * Vector3.up);
	}
}

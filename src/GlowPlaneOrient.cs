using UnityEngine;

public class GlowPlaneOrient : MonoBehaviour {
	
	public Camera m_Camera;

	// Use this for initialization
	void Start () {
    if (!m_Camera) {
      m_Camera = Camera.main;
    }
	}
	
	// Update is called once per frame
	void Update () {
    transform.rotation = Quaternion.LookRotation(-m_Camera.transform.forward, m_Camera.transform.up);

    float distancem = (m_Camera.transform.position - transform.position).sqrMagnitude;

    transform.GetChild(0).renderer.material.color = new Color(0f, 0f, 0f, distancem * 0f);
	}
}

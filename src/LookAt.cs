using UnityEngine;

[System.Serializable]
public class LookAt : MonoBehaviour {
	public GameObject cam;
	// Use this for initialization
	public void Start () {
		cam = GameObject.FindGameObjectWithTag("MainCamera");
	}
	
	// Update is called once per frame
	public void Update () {
		// LookAt turns +Z toward the camera. Negating every Euler angle then changes the facing,
		// so it no longer points straight at the camera.
		transform.LookAt(cam.transform);
		transform.eulerAngles = gameObject.transform.eulerAngles * -1;
	}
}

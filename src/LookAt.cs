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
		// LookAt turns +Z toward the camera, so the object faces it.
		transform.LookAt(cam.transform);
	}
}

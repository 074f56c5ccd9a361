using UnityEngine;

[System.Serializable]
public class CameraFollow : MonoBehaviour {
	public GameObject target;
	public float distance = 2;
	// Use this for initialization
	public void Start () {
	
	}
	
	// Update is called once per frame
	public void Update () {
		// The camera keeps its own rotation and stays distance units behind the target along its
		// view.
		transform.position = target.transform.position - transform.forward * distance;
	}
	
	// GameControl sends this on a loss, to pull the camera back from the dying rat.
	public void setDistance(float distance_)
	{
		distance = distance_;
	}
}

/*
 * Stops this rigidbody's spin while it touches an object named Cocoon, by zeroing its angular
 * velocity and raising its angular drag to 100.
 */
using UnityEngine;


[System.Serializable]
public class DragSound : MonoBehaviour {
	private float drag = 0.05f;
	
	// Use this for initialization
	public void Start () {
	
	}
	
	// Update is called once per frame
	public void Update () {
		// Eases the drag back toward 0.05 at 1000 per second, so from 100 it takes about 0.1 s
		// after contact ends.
		if(!(transform.rigidbody.angularDrag <= drag))
		transform.rigidbody.angularDrag = Mathf.MoveTowards(transform.rigidbody.angularDrag, drag, Time.deltaTime*1000);
	}
	
	public void OnCollisionEnter(Collision obj)
	{
		if(obj.gameObject.name.Equals("Cocoon"))
		{
			transform.rigidbody.angularVelocity = Vector3.zero;	
			transform.rigidbody.angularDrag = 100;
		}
	}
	
	public void OnCollisionStay(Collision obj)
	{
		if(obj.gameObject.name.Equals("Cocoon"))
		{
			transform.rigidbody.angularVelocity = Vector3.zero;	
			transform.rigidbody.angularDrag = 100;
		}
	}
}

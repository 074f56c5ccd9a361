/*
 * Turns this object toward target every frame and sets the animator's Attack flag once target is
 * within t_dis; nothing here clears the flag.
 */
using UnityEngine;

[System.Serializable]
public class EnemyAI : MonoBehaviour {
	public GameObject target;
	public Animator anim;
	public float t_dis;
	// Use this for initialization
	public void Start () {
	
	}
	
	// Update is called once per frame
	public void Update () {
		gameObject.transform.LookAt(target.transform);
		Quaternion rotation_ = gameObject.transform.rotation;
		// Clearing x and z keeps only the turn about the vertical axis, so the object does not
		// tilt up or down.
		rotation_.x = 0;
		gameObject.transform.rotation = rotation_;
		rotation_ = gameObject.transform.rotation;
		rotation_.z = 0;
		gameObject.transform.rotation = rotation_;
		AI ();
	}
	
	public virtual void AI()
	{
		float distance_ = Vector3.Distance(transform.position, target.transform.position);
		if(t_dis >= distance_)
		{
			anim.SetBool("Attack", true);
		}
	}
}

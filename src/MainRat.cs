/*
 * Carries a random item from the wall named "wallPick" to the one named "walldrop". On pickup it
 * faces y 0 and spawns one of the first seven items (Random.Range excludes 7) at s_point, at 0.2
 * scale. The item is parented so it moves along. On drop it faces y 180 and destroys the item.
 */
using UnityEngine;

[System.Serializable]
public class MainRat : MonoBehaviour {
	public GameObject[] items;
	public GameObject item_;
	public Transform s_point;
	public Animator anim;
	public int it_;
	// Use this for initialization
	public void Start () {
	
	}
	
	// Update is called once per frame
	public void Update () {
		if(anim.GetBool("begin"))
		{
			if(anim.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.idle02"))
			{
				anim.SetBool("begin", false);
			}
		}
	}
	
	public void OnTriggerEnter(Collider obj)
	{
		if(obj.gameObject.name.Equals("wallPick"))
		{
			Vector3 eulerAngles_ = gameObject.transform.eulerAngles;
			eulerAngles_.y = 0;
			gameObject.transform.eulerAngles = eulerAngles_;
			item_ = (GameObject)Instantiate(items[Random.Range(0, 7)], s_point.position, Quaternion.identity);
			item_.transform.localScale = new Vector3(0.2f,0.2f,0.2f);
			item_.transform.parent = gameObject.transform;
		}
		else if(obj.gameObject.name.Equals("walldrop"))
		{
			Vector3 eulerAngles_ = gameObject.transform.eulerAngles;
			eulerAngles_.y = 180;
			gameObject.transform.eulerAngles = eulerAngles_;
			// it_ counts drops, so every second walldrop resets it and sets "begin", which Update
			// clears once the animator reaches idle02.
			if(it_ >= 1)
			{
				it_ = 0;
				anim.SetBool("begin", true);
			}
			else
				it_++;
			Destroy(item_);
		}
	}
}

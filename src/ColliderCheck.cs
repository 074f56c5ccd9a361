/*
 * Reports each object that enters or sits in this trigger to GameControl.CheckItem, along with
 * this box. The object is then retagged "Drop" so it is reported once, and a 0.2 s cooldown held
 * in time_ spaces reports apart. A sound plays unless the object is named Cocoon or the Sound pref
 * is nonzero.
 */
using UnityEngine;

[System.Serializable]
public class ColliderCheck : MonoBehaviour {
	public GameControl controller_;
	public float time_;
	public bool col_;
	// Use this for initialization
	public void Start () {
	
	}
	
	// Update is called once per frame
	public void Update () {
		if(!(time_ < 0))
		{
			time_ -= Time.deltaTime;
		}
	}
	
	public void OnTriggerEnter(Collider obj)
	{
		if(!(time_ > 0))
		{
			if(!(obj.transform.tag.Equals("Drop")))
			{
				time_ = 0.2f;
				obj.transform.tag = "Drop";
				controller_.CheckItem(obj.gameObject, this.gameObject);
				if(!obj.gameObject.name.Equals("Cocoon"))
				{
					if(PlayerPrefs.GetInt("Sound") == 0)
						audio.Play();
				}
			}
		}
	}
	
	/// <summary>
	/// Same steps as OnTriggerEnter, so an object already inside when the cooldown ends is still
	/// reported.
	/// </summary>
	public void OnTriggerStay(Collider obj)
	{
		if(!(time_ > 0))
		{
			if(!(obj.gameObject.transform.tag.Equals("Drop")))
			{
				time_ = 0.2f;
				obj.gameObject.transform.tag = "Drop";
				controller_.CheckItem(obj.gameObject, this.gameObject);
				if(!obj.gameObject.name.Equals("Cocoon"))
				{
					if(PlayerPrefs.GetInt("Sound") == 0)
						audio.Play();
				}
			}
		}
	}
}

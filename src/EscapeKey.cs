using UnityEngine;

[System.Serializable]
public class EscapeKey : MonoBehaviour {

	// Use this for initialization
	public void Start () {
	
	}
	
	// Update is called once per frame
	public void Update () {
		// The Escape check has an empty body, so pressing the key has no effect here.
		if(Input.GetKey(KeyCode.Escape))
		{}
	}
}

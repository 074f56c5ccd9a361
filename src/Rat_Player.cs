using UnityEngine;

public class Rat_Player : MonoBehaviour {

	public Animator anim;
	
	public AudioClip[] sound_;
	
	public bool dead_ = false;
	public GameObject enemy;
		
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
		if( anim.GetCurrentAnimatorStateInfo(0). IsName("Base Layer.dead") )
		{
			
			// dead_ makes the death effect and sound happen once, even though the dead state stays
			// active over many frames.
			if(!dead_)
			{
				dead_ = true;
				
				// The enemy object is moved to the rat's pose before it is activated, so it
				// appears where the rat died.
				enemy.transform.position = gameObject.transform.position;
				enemy.transform.eulerAngles = gameObject.transform.eulerAngles;
				
				enemy.active = true;
				
				if( PlayerPrefs.GetInt("Sound" ,0) == 0)
				{
					audio.clip = sound_[1];
					audio.Play();
				}
			}
			// Clearing "Dead" keeps the Animator from re-entering the dead state once this one
			// finishes.
			anim.SetBool("Dead" , false);
		}
		
		if( anim.GetCurrentAnimatorStateInfo(0). IsName("Base Layer.run") )
		{
			// The run clip is restarted only when nothing is playing, so it loops without cutting
			// itself off.
			if(!audio.isPlaying)
			if( PlayerPrefs.GetInt("Sound" ,0) == 0)
			{
				audio.clip = sound_[0];
				audio.Play();
			}
		}
		
		if( anim.GetCurrentAnimatorStateInfo(0). IsName("Base Layer.idle04") )
		{
			if(audio.isPlaying)
			if(!anim.GetCurrentAnimatorStateInfo(0). IsName("Base Layer.dead") )
				audio.Stop();
		}
	}
	
	/// <summary>
	/// GameControl sends this by name when the level is lost. It sets the flag that moves the
	/// Animator into the dead state.
	/// </summary>
	void StateDead()
	{
		anim.SetBool("Dead" , true);
	}
}

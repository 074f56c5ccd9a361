/*
 * Plays a rise-and-fade effect. StartAnim resets the object to local y -2 at full opacity and
 * plays its sound if Sound is on. Update then raises it by speed per second until y reaches 0.5,
 * and fades it until alpha is no longer positive.
 */
using UnityEngine; 
public class PointsAnimation : MonoBehaviour {
    public float speed = 1.0f;
   
    void StartAnim( ) {
	
		Vector3 current_pos = gameObject.transform.localPosition;
		current_pos.y = -2;
		gameObject.transform.localPosition = current_pos;
		
		Color color_ = gameObject.renderer.material.color;
		color_.a = 1;
		gameObject.renderer.material.color = color_;
		if( PlayerPrefs.GetInt("Sound" ,0) == 0 )
		audio.Play();
    }
    void Update() {
        if( gameObject.transform.localPosition.y < 0.5f )
		{
		 	float next_pos = gameObject.transform.localPosition.y + (Time.deltaTime * speed);	
			
			Vector3 current_pos = gameObject.transform.localPosition;
			current_pos.y = next_pos;
			gameObject.transform.localPosition = current_pos;
		}
		
		if(gameObject.renderer.material.color.a > 0 )
		{
			// Starting from alpha 1, the fade reaches zero after 1.25 seconds.
			float next_alpha = gameObject.renderer.material.color.a  - (Time.deltaTime * 0.8f);	
			
			Color color_ = gameObject.renderer.material.color;
			color_.a = next_alpha;
			gameObject.renderer.material.color = color_;
		}

    }
}

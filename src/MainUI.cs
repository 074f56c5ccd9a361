/*
 * Draws an immediate-mode menu in a 1280x800 virtual space that is scaled to the real screen.
 * main_bool selects either the main screen, with sound and music toggles and a start button, or a
 * grid of 20 level buttons. The PlayerPrefs keys Sound and Music use 0 for on, and each click
 * sound checks Sound first. A level button is unlocked when its Level key is nonzero; choosing one
 * runs loadLevel, which hides the banner, waits, then loads that scene index.
 */
using UnityEngine;
using System.Collections;

public class MainUI : MonoBehaviour {

	public Texture title;
	public GUIStyle letsgo;
	public GUIStyle music_;
	public GUIStyle music_off;
	public GUIStyle sound_;
	public GUIStyle sound_off;
	public GUIStyle more;
	public GUIStyle share;
	public Texture title_2;
	
	public GUIStyle level_btn , level_btn_locked;
		
	
	public GUIStyle pts_style;
	
	public int Swidth = 1280;
	public int Sheight = 800;
	
	public bool main_bool = true;
	public GameObject objsound_;
	public AudioClip sound_clip;
	public GameObject admob;
	
	public Texture level_bg;
	
	
	
	public void Start () {
		
		// Level 1 is unlocked on every start, so the grid always has a playable first button.
		PlayerPrefs.SetInt("Level"+ 1 ,1);
		
		// A missing Music key reads 0, so music plays on a fresh install.
		if( PlayerPrefs.GetInt("Music" ,0) == 0)
		objsound_.audio.Play();
		

	}
	
	// Update is called once per frame
	void Update () {
		// If escape is pressed, go back to the main menu or quit the application
		if (Input.GetKeyDown(KeyCode.Escape)){
			// From the level grid, Escape goes back to the main screen; from the main screen it
			// quits.
			if(!main_bool)
			{
				main_bool = true;
			}
			else
				Application.Quit();
			
		}
	}
	
	void OnGUI()
	{
		
		// GUI.matrix affects every later GUI call, so it is reset at the top of each OnGUI pass.
		AutoResize(Swidth, Sheight);
		

		
		if( main_bool)
		{
			if(PlayerPrefs.GetInt("Sound" ,0) == 0)
			{
				// With the default height of 800 this button sits at y 550, and the music button
				// sits 124 below it at y 674.
				if(GUI.Button(new Rect(20 , Sheight/2 +150 , 117 , 124) , string.Empty , sound_ ))
				{
					PlayerPrefs.SetInt("Sound" ,1);	
				}
			}
			else
			{
				if(GUI.Button(new Rect(20 , Sheight/2 +150 , 117 , 124) , string.Empty , sound_off))
				{
					// Only turning sound back on plays a click.
					PlayerPrefs.SetInt("Sound" ,0);	
					audio.clip = sound_clip;	
					audio.Play();				
				}
			}
					
					
			if(PlayerPrefs.GetInt("Music") == 0)
			{
				if(GUI.Button(new Rect(20 , Sheight/2 + 124 + 150   , 117 , 124) , string.Empty , music_ ))
				{
					PlayerPrefs.SetInt("Music" ,1);	
					objsound_.audio.Stop();
				}
			}
			else
			{
				if(GUI.Button(new Rect(20 ,  Sheight/2 + 124 + 150   , 117 , 124) , string.Empty , music_off))
				{
					if( PlayerPrefs.GetInt("Sound" ,0) == 0)
					{
						audio.clip = sound_clip;	
						audio.Play();
					}
					PlayerPrefs.SetInt("Music" ,0);
					objsound_.audio.Play();
				}
			}
					
			
			
			// With the default size the start button sits at x 840, y 300.
			if(GUI.Button(new Rect(Swidth /2 +200 , Sheight/2 -100 , 389 , 194) , string.Empty , letsgo))
			{
				if( PlayerPrefs.GetInt("Sound" ,0) == 0)
				{
					audio.clip = sound_clip;	
					audio.Play();
				}
				
				main_bool = false;
			}

		}
		else
		{
			GUI.DrawTexture(new Rect(0 , 0, Swidth , Sheight) , level_bg);
			
			
			GUI.DrawTexture(new Rect( Swidth /2 - ((title_2.width)/2) , 60 , title_2.width , title_2.height) , title_2 );
			
			// Each row is 159 tall; with a height of 800 the rows start at y 162, 321 and 479, and
			// eight 160-wide buttons fill the 1280 width.
			GUI.BeginGroup(new Rect(0 , Sheight/2 - 79 - 159 , Swidth , 159));
			for( int a = 0; a < 8 ; ++a)
			{

				// Button a shows level a+1; an unset key reads 0 and draws the locked style, whose
				// button only plays a click.
				if(PlayerPrefs.GetInt("Level" + (a + 1), 0) != 0 ) {
					
					if(GUI.Button(new Rect(160 * a, 0 , 160 , 159 ) , string.Empty + (a+1) ,level_btn) )
					{
						if( PlayerPrefs.GetInt("Sound" ,0) == 0)
						{
							audio.clip = sound_clip;	
							audio.Play();
						}
						StartCoroutine(loadLevel((a+1)));
					}
				}else{
					
					if(GUI.Button(new Rect(160 * a, 0 , 160 , 159 ) , string.Empty + (a+1) ,level_btn_locked) )
					{
						if( PlayerPrefs.GetInt("Sound" ,0) == 0)
						{
							audio.clip = sound_clip;	
							audio.Play();
						}						
					}
				}
				
				
				
			}
			GUI.EndGroup();
			
			GUI.BeginGroup(new Rect(0 , Sheight/2 - 79 , Swidth , 159));
			for( int a = 0; a < 8 ; ++a)
			{
				if(PlayerPrefs.GetInt("Level" + (a + 9), 0) != 0 ) {
					
					if(GUI.Button(new Rect(160 * a, 0 , 160 , 159 ) , string.Empty + (a+9) ,level_btn) )
					{
						if( PlayerPrefs.GetInt("Sound" ,0) == 0)
						{
							audio.clip = sound_clip;	
							audio.Play();
						}
						StartCoroutine(loadLevel((a+9)));
					}
				}else{
					
					if(GUI.Button(new Rect(160 * a, 0 , 160 , 159 ) , string.Empty + (a + 9) ,level_btn_locked) )
					{
						if( PlayerPrefs.GetInt("Sound" ,0) == 0)
						{
							audio.clip = sound_clip;	
							audio.Play();
						}						
					}
				}
				
				
				
			}
			
			GUI.EndGroup();
			
			
			// The last row holds levels 17 to 20 in a 640-wide group that starts at x 320,
			// centring it.
			GUI.BeginGroup(new Rect(Swidth /2 - 320 , Sheight/2 +79  , 640 , 159));
			
			for( int a = 0; a < 4 ; ++a)
			{
				if(PlayerPrefs.GetInt("Level" + (a + 17), 0) != 0 ) {
					
					if(GUI.Button(new Rect(160 * a, 0 , 160 , 159 ) , string.Empty + (a+17) ,level_btn) )
					{
						if( PlayerPrefs.GetInt("Sound" ,0) == 0)
						{
							audio.clip = sound_clip;	
							audio.Play();
						}
						StartCoroutine(loadLevel((a+17)));
					}
				}else{
					
					if(GUI.Button(new Rect(160 * a, 0 , 160 , 159 ) , string.Empty + (a+17) ,level_btn_locked) )
					{
						if( PlayerPrefs.GetInt("Sound" ,0) == 0)
						{
							audio.clip = sound_clip;	
							audio.Play();
						}						
					}
				}
				
				
				
			}
			
			GUI.EndGroup();
		}
	}
	
	public IEnumerator loadLevel(int level_)
	{
		
		admob.SendMessage("HideBanner");
		
		// The scene loads 0.5 s after the click, once the banner message has been sent and the
		// sound has started.
		yield return new WaitForSeconds(0.5f);
		
		Application.LoadLevel(level_);
	}

	public static void AutoResize( int screenWidth , int screenHeight  ) {
        // On a 1920x1200 screen both factors are 1.5; a screen with a different aspect ratio
        // stretches the menu unevenly.
        Vector2 resizer = new Vector2(Screen.width / (float)screenWidth, Screen.height / (float)screenHeight);
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(resizer.x, resizer.y, 1)); 
 
    }
}

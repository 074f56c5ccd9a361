/*
 * Runs one level: a countdown in time_, the checking of objects dropped into boxes, win and loss,
 * and the GUI. ColliderCheck passes each drop to CheckItem. A name found in items scores 10 points
 * and goes on through NextItem, which wins after the last item. A wrong drop uses up a chance, and
 * a Cocoon ends the game. Either ending sets gameOver_ and starts CallEndGame, and EndGame_,
 * pause_ and youwin_ then choose what OnGUI draws.
 */
using UnityEngine;
using System.Collections;


[System.Serializable]
public class GameControl : MonoBehaviour {	
	/// <summary>
	/// CheckItem matches drops against the names of these objects; item_drop_chk needs at least as
	/// many entries.
	/// </summary>
	public GameObject[] items;
	public int box_num;
	public int item_num;
	public bool gameOver_;
	public bool youwin_;
	public bool youlose_;
	public GUIStyle txt_Style;
	public GUIStyle list_Style_tick;
	public GUIStyle list_Style;
	public GameObject Player_;
	public int points_;
	/// <summary>
	/// Wrong drops still allowed: each wrong drop decrements it, and a wrong drop at zero or below
	/// ends the game.
	/// </summary>
	public int Chance_;
	public GameObject gamesound_;
	/// <summary>
	/// Needs at least three clips: index 0 for button presses, 1 for a win and 2 for a loss.
	/// </summary>
	public AudioClip[] sound_;
	public GameObject cam;
	public GameObject spawnPoint;
	public GameObject show_pts;
	public GameObject controls_;
	
	public float time_;
	public float Timer;
	private int bonus_;
	private int total_;
	public bool title1_;
	public bool title2_;
	public Texture texture1_;
	public Texture texture2_;
	public int[] item_drop_chk;
	public int Swidth;
	public int Sheight;
	public bool pause_;
	/// <summary>
	/// While this is true the countdown stops and the HUD is hidden; it is set for the first 5 s
	/// and again 4 s after a loss.
	/// </summary>
	public bool EndGame_;
	public GUIStyle Time_Style;
	public GUIStyle chance_Style;
	public GUIStyle pause_btn;
	public Texture pause_bg;
	public Texture fail_bg;
	public Texture success_bg;
	public GUIStyle text_success;
	public GUIStyle menu_btn;
	public GUIStyle retry_btn;
	public GUIStyle resume_btn;
	public GUIStyle drop_title;
	public GUIStyle point_style;
	public Texture black_bg;
	// Use this for initialization
	public GameControl()
	{
		Swidth = 1280;
		Sheight = 800;
	}
	
	public void Start () {
		item_num = 0;
		box_num = 0;
		if(PlayerPrefs.GetInt("Music") == 0)
			gamesound_.audio.Play();
		// Runs the intro delay as a coroutine, which keeps the controls disabled and the timer
		// frozen for 5 s.
		StartCoroutine_Auto(GameStartDelay());
	}
	
	public virtual System.Collections.IEnumerator GameStartDelay()
	{
		EndGame_ = true;
		controls_.active = false;
		yield return new WaitForSeconds(5);
		EndGame_ = false;
		controls_.active = true;
	}
	
	// Update is called once per frame
	public void Update () {
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// Pausing sets timeScale to 0, and that value carries over scene loads, so it is
			// restored before returning to scene 0.
			Time.timeScale = 1;
			Application.LoadLevel(0);
		}
		if(!(time_ <= 0) && !(gameOver_) && !(EndGame_))
		{
			time_ = Mathf.Max(0, time_ - Time.deltaTime);
		}
		else if(!(gameOver_) && (time_ <= 0))
		{
			gameOver_ = true;
			youlose_ = true;
			HeyzapAds.start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
			HZInterstitialAd.show(string.Empty);
			Player_.SendMessage("StateDead");
			cam.SendMessage("setDistance", 4);
			if(PlayerPrefs.GetInt("Sound") == 0)
			{
				audio.clip = sound_[2];
				audio.Play();
			}
			StartCoroutine_Auto(CallEndGame());
		}
	}
	
	public virtual void NextItem()
	{
		// Advances while a later item remains: with 3 items, item_num goes from 0 to 1 to 2, and
		// the third call wins.
		if((item_num < items.Length-1))
		{
			item_num += 1;
			box_num = 0;
		}
		else if(!(gameOver_))
		{
			gameOver_ = true;
			youwin_ = true;
			// The bonus is 100 per remaining second, rounded: 37.4 s left gives 3700, and 50
			// points make a total of 3750.
			bonus_ = 100 * Mathf.RoundToInt(time_);
			total_ = points_ + bonus_;
			// The best score is kept per scene index under a key such as "p_level3"; a missing key
			// reads as 0.
			if(total_ > PlayerPrefs.GetInt(("p_level")+Application.loadedLevel))
				PlayerPrefs.SetInt(("p_level")+Application.loadedLevel, total_);
			if(PlayerPrefs.GetInt("Sound") == 0)
			{
				audio.clip = sound_[1];
				audio.Play();
			}
			StartCoroutine_Auto(CallEndGame());
			StartCoroutine_Auto(LoadNextLevel());
		}
	}
	
	public virtual System.Collections.IEnumerator LoadNextLevel()
	{
		yield return new WaitForSeconds(3);
		
		// Any scene except index 20 unlocks the next one by setting "Level" plus its index to 1,
		// then loads it.
		if(Application.loadedLevel != 20)
		{
			PlayerPrefs.SetInt(("Level")+(Application.loadedLevel+1), 1);
			Application.LoadLevel((Application.loadedLevel+1));
		}
		else
		{
			// At index 20 the success screen stays for 2 s, then title1_ shows for 6 s and title2_
			// for 4 s before scene 0 loads.
			yield return new WaitForSeconds(2);
			title1_ = true;
			yield return new WaitForSeconds(6);
			title1_ = false;
			title2_ = true;
			yield return new WaitForSeconds(4);
			Application.LoadLevel(0);
		}
	}
	
	public virtual void ShowPointsEffect()
	{
		spawnPoint.SendMessage("StartAnim");
	}
	
	public virtual void CheckItem(GameObject obj, GameObject Box)
	{
		var chk = false;
		var cnt = 0;
		// Every entry whose name equals the drop's name counts, not only the one at item_num, and
		// cnt keeps its index for item_drop_chk.
		foreach(GameObject item in items)
		{
			if((item.name.Equals(obj.name)))
			{
				item_drop_chk[cnt] = 1;
				chk = true;
			}
			cnt++;
		}
		
		// The points are added before NextItem, so the win total worked out there counts them.
		if(chk)
		{
			points_ += 10;
			NextItem();
			obj.active = false;
			ShowPointsEffect();
		}
		else if((!(obj.name.Equals("Cocoon")) && !(gameOver_)))
		{
			// With Chance_ at 2, two wrong drops bring it to 0 and the third one ends the game.
			if(Chance_ <= 0)
			{
				Player_.SendMessage("StateDead");
				gameOver_ = true;
				youlose_ = true;
				HeyzapAds.start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
				HZInterstitialAd.show(string.Empty);
				cam.SendMessage("setDistance", 4);
				if(PlayerPrefs.GetInt("Sound") == 0)
				{
					audio.clip = sound_[2];
					audio.Play();
				}
				StartCoroutine_Auto(CallEndGame());
			}
			else
				Chance_--;
		}
		else if(!(gameOver_))
		{
			// A dropped Cocoon ends the game at once, whatever Chance_ is, and plays no loss
			// sound.
			Player_.SendMessage("StateDead");
			gameOver_ = true;
			youlose_ = true;
			HeyzapAds.start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
			HZInterstitialAd.show(string.Empty);
			cam.SendMessage("setDistance", 4);
			StartCoroutine_Auto(CallEndGame());
		}
	}
	
	public virtual System.Collections.IEnumerator CallEndGame()
	{
		// Until this sets EndGame_, OnGUI keeps drawing the HUD after a loss; after that it draws
		// the fail screen.
		yield return new WaitForSeconds(4);
		EndGame_ = true;
	}
	
	public virtual void OnGUI()
	{
		AutoResize(Swidth, Sheight);
		
	    // Order matters: pause overrides everything, a win shows even with EndGame_ set, and the
	    // fail screen appears only once EndGame_ is true.
	    if(pause_)
		   pauseUI();
		else if(youwin_)
		{
		    levelSuccessUI();
		}
		else if(!(EndGame_))
		{
			// For 125.3 s, minutes is 2 and seconds is 5, which are padded to "02:05".
			var minutes = Mathf.Floor(time_/60);
			// Seconds are floored like the minutes, so 59.6 s shows as "00:59".
			var seconds = Mathf.FloorToInt(time_%60);
			var minutes_ = ((int)minutes).ToString();
			var seconds_ = seconds.ToString();
			if(!(minutes >= 10))
				minutes_ = "0"+(minutes);
			if(!(seconds >= 10))
				seconds_ = "0"+seconds;
			GUI.Label(new Rect(Swidth-260, 20, 260, 50), minutes_+":"+seconds_, Time_Style);
			GUI.Label(new Rect(0, 90, 260, 50), string.Empty+points_, point_style);
			GUI.Label(new Rect(0, 20, 343, 50), string.Empty+item_num, drop_title);
			if(GUI.Button(new Rect(Swidth-121-10, Sheight-120, 121, 120), string.Empty, pause_btn))
			{
				// A timeScale of 0 freezes the countdown, physics and the WaitForSeconds
				// coroutines until Resume sets it back to 1.
				Time.timeScale = 0;
				pause_ = true;
				AdController.initAdWithSectionId("YOUR_AD_SECTION_ID",AdController.TYPE_DISPLAY);
				AdController.loadAd();
				if(PlayerPrefs.GetInt("Sound") == 0)
				{
					audio.clip = sound_[0];
					audio.Play();
				}
			}
		}
		else if(youlose_)
		{
		    levelFailUI();	
		}
	}
	
	public virtual void levelSuccessUI()
	{
		GUI.DrawTexture(new Rect((Swidth/2)-(success_bg.width/2), (Sheight/2)-(success_bg.height/2), success_bg.width, success_bg.height), success_bg);
		if(!(title1_) && !(title2_))
		{
			text_success.fontSize = 74;
			total_ = points_ + bonus_;
			GUI.Label(new Rect((Swidth/2)-(200), (Sheight/2)-(90), 400, 50), "Points: " + (points_), text_success);
			GUI.Label(new Rect((Swidth/2)-(200), Sheight/2, 400, 50), "Time Bonus: " + (bonus_), text_success);
			GUI.Label(new Rect((Swidth/2)-(200), (Sheight/2)+(30), 400, 50), "................................................", text_success);
			GUI.Label(new Rect((Swidth/2)-(200), (Sheight/2)+(90), 400, 50), "Total Points: " + (total_), text_success);
			GUI.Label(new Rect((Swidth/2)-(200), (Sheight/2)+(110), 400, 50), "................................................", text_success);
			GUI.Label(new Rect((Swidth/2)-(200), (Sheight/2)+(180), 400, 50), "Highest Points: " + PlayerPrefs.GetInt("p_level"+Application.loadedLevel, 0), text_success);
		}
		else
		{
			if(title1_)
			{
				GUI.DrawTexture(new Rect(0, 0, Swidth, Sheight), black_bg);
				GUI.DrawTexture(new Rect((Swidth/2)-(texture1_.width/2), (Sheight/2)-(texture1_.height/2), texture1_.width, texture1_.height), texture1_);
			}
			else if(title2_)
			{
				GUI.DrawTexture(new Rect(0, 0, Swidth, Sheight), black_bg);
				GUI.DrawTexture(new Rect((Swidth/2)-(texture2_.width/2), (Sheight/2)-(texture2_.height/2), texture2_.width, texture2_.height), texture2_);
			}
		}
	}
	
	public virtual void levelFailUI()
	{
		GUI.DrawTexture(new Rect((Swidth/2)-(fail_bg.width/2), (Sheight/2)-(fail_bg.height/2), fail_bg.width, fail_bg.height), fail_bg);
		// The two buttons sit 20 units either side of the centre: menu returns to scene 0, and
		// retry reloads this scene by name.
		if(GUI.Button(new Rect((Swidth/2)-(117+20), (Sheight/2)+(49), 117, 89), string.Empty, menu_btn))
		{
			if(PlayerPrefs.GetInt("Sound") == 0)
			{
				audio.clip = sound_[0];
				audio.Play();
			}
			Application.LoadLevel(0);
		}
		if(GUI.Button(new Rect((Swidth/2)+(20), (Sheight/2)+(49), 117, 89), string.Empty, retry_btn))
		{
			if(PlayerPrefs.GetInt("Sound") == 0)
			{
				audio.clip = sound_[0];
				audio.Play();
			}
			Application.LoadLevel(Application.loadedLevelName);
		}
	}

	public virtual void pauseUI()
	{
		GUI.DrawTexture(new Rect((Swidth/2)-(pause_bg.width/2), (Sheight/2)-(pause_bg.height/2), pause_bg.width, pause_bg.height), pause_bg);
		// Three buttons 117 units wide give menu, retry and resume; each one resets timeScale to
		// 1, because pausing set it to 0.
		if(GUI.Button(new Rect((Swidth/2)-(117+58+20), (Sheight/2)+(49), 117, 89), string.Empty, menu_btn))
		{
			if(PlayerPrefs.GetInt("Sound") == 0)
			{
				audio.clip = sound_[0];
				audio.Play();
			}
			Time.timeScale = 1;
			Application.LoadLevel(0);
		}
		if(GUI.Button(new Rect((Swidth/2)-(58), (Sheight/2)+(49), 117, 89), string.Empty, retry_btn))
		{
			if(PlayerPrefs.GetInt("Sound") == 0)
			{
				audio.clip = sound_[0];
				audio.Play();
			}
			Time.timeScale = 1;
			Application.LoadLevel(Application.loadedLevelName);
		}
		if(GUI.Button(new Rect((Swidth/2)+(58+20), (Sheight/2)+(49), 117, 89), string.Empty, resume_btn))
		{
			if(PlayerPrefs.GetInt("Sound") == 0)
			{
				audio.clip = sound_[0];
				audio.Play();
			}
			Time.timeScale = 1;
			pause_ = false;
		}
	}
	
    public static void AutoResize(int screenWidth, int screenHeight)
    {
		// Scale factors from the reference size to the screen: at 1920 by 1200 both are 1.5.
		Vector2 resizer = new Vector2(Screen.width/(float)screenWidth, Screen.height/(float)screenHeight);
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(resizer.x, resizer.y, 1.0f));
    }
}

/*
 * Runs the menu screens by polling mouse and touch input each FixedUpdate and switching screens
 * through ChangeGameMode. Start seeds level progress keys in PlayerPrefs, restores the sound
 * setting, mutes the effect objects to match, spawns a copy of gamecube named alfa and opens mode
 * 0. ChangeGameMode forwards the mode to the GameScript on gamecube, not on the copy, and moves
 * the camera.
 */
using UnityEngine;

public class MenuScript : MonoBehaviour {
	
	public GameObject gamecube;
	public GameObject PlayBtn;
	public int gameMode;
	public GameObject jatek;
	/// <summary>
	/// 0 means sound off and 1 on; static, so shared by all instances, and mirrored in the
	/// PlayerPrefs key "sound".
	/// </summary>
	static int sound;
	/// <summary>
	/// Latched on a press inside a button area so the action fires on the following release.
	/// </summary>
	bool click;
	public GameObject forgasSo;
	public GameObject SmallSound;
	public GameObject LargeSound;
	public GameObject readySo;
	public GameObject excellentSo;
	public Texture adad;
	
	void OnGUI() {
		Texture gomb =null;
		if(sound==0){
			gomb = Resources.Load("sound_off") as Texture;	
		}else if(sound==1){
			gomb = Resources.Load("sound_on") as Texture;	
		}
		if(gameMode==0){
			// This GUI rect, with y from the top, covers the same square as FixedUpdate's 80–208
			// by 40–168 test, with y from the bottom, when the screen is 1024 pixels high: 1024 −
			// 856 − 128 = 40.
			GUI.DrawTexture(new Rect(80,856,128,128),gomb,ScaleMode.ScaleToFit,true, 0);	
		}
	}
	
	void Start () {
		// Only missing keys are written, so stored progress survives restarts; m1 starts at 0 and
		// m2 to m100 at -1. The play button later opens the first level whose value is exactly 0.
		for(int i=1; i<=100; i++){
			if(!PlayerPrefs.HasKey("m"+i)){
				PlayerPrefs.SetFloat("m"+i,-1);
				if(i==1){
					PlayerPrefs.SetFloat("m"+i,0);
				}
			}			
		}
		click = false;
		if(!PlayerPrefs.HasKey("sound")){
			sound = 1;
			PlayerPrefs.SetInt("sound", 1);
		}else{
			sound = PlayerPrefs.GetInt("sound");
		}
		if(sound==1){
			GameObject.Find("PiperollMusic").audio.Play();
		}
		foreach(GameObject so in new GameObject[]{forgasSo, SmallSound, LargeSound, readySo, excellentSo})so.audio.mute = sound==0;
	
		jatek = Instantiate(gamecube, new Vector3(gamecube.transform.position.x, gamecube.transform.position.y,gamecube.transform.position.z), Quaternion.identity) as GameObject;
		jatek.name = "alfa";
		gamecube.GetComponent<GameScript>().setGameMode(0);
		ChangeGameMode(0,0);
	}
	
	void FixedUpdate () {
		
		int melyklv = 1;
		if(gameMode==0){
			// Press phase: with at most two touches, a press in the sound square or the 405–599 by
			// 44–153 area latches click.
			if(Input.touchCount<=2&&Input.GetMouseButton(0)){
				Vector3  v3 = Input.mousePosition;
				if(v3.x>80&&v3.x<208&&v3.y>40&&v3.y<168){
					click = true;
				}
				if(v3.x>405&&v3.x<599&&v3.y>44&&v3.y<153){
					if(!click)
						click = true;
				}
			}else if(!Input.GetMouseButton(0)&&click){
				// click is cleared first, so the !click checks below always pass; a release acts
				// only if the ray hits some collider within 100 units.
				click = false;
				Camera cam = GameObject.FindWithTag("MainCamera").camera;
				Ray ray = cam.ScreenPointToRay(Input.mousePosition);
				RaycastHit hit = new RaycastHit();
		        if (Physics.Raycast(ray, out hit, 100.0f)){
					Vector3  v3 = Input.mousePosition;
					if(v3.x>80&&v3.x<208&&v3.y>40&&v3.y<168){
						if(!click){	
							// Flips 0 and 1, persists it, starts or stops PiperollMusic and sets
							// every effect object's mute to match.
							if(sound==0){
								sound = 1;
								PlayerPrefs.SetInt("sound", 1);
								GameObject.Find("PiperollMusic").audio.Play();
								forgasSo.audio.mute=false;
		 						SmallSound.audio.mute=false;
		 						LargeSound.audio.mute=false;
		 						readySo.audio.mute =false;
		 						excellentSo.audio.mute=false;
							}else if(sound==1){
								sound = 0;
								PlayerPrefs.SetInt("sound", 0);
								GameObject.Find("PiperollMusic").audio.Stop();
								forgasSo.audio.mute=true;
		 						SmallSound.audio.mute=true;
		 						LargeSound.audio.mute=true;
		 						readySo.audio.mute =true;
		 						excellentSo.audio.mute=true;
							}
						}
					}
					if(v3.x>341&&v3.x<695&&v3.y>66&&v3.y<145){
						if(!click)
							Application.Quit();
					}
				}
			}
		}if(gameMode<2&&Input.touchCount<=2&&Input.GetMouseButton(0)){
			Camera cam = GameObject.FindWithTag("MainCamera").camera;
			Ray ray = cam.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit = new RaycastHit();
	        if (Physics.Raycast(ray, out hit, 100.0f)){
				if(hit.collider.name == "PlayBtn"){
					for(int i=1; i<=100; i++){
						if(PlayerPrefs.GetFloat("m"+i)==0){
							melyklv = i;
							break;
						}
					}
					ChangeGameMode(2, melyklv); 
				}
				else if(hit.collider.name == "LevelSelectBtn"){
					ChangeGameMode(1,0);
				}
				else if(hit.collider.name == "CreditsBtn"){
					ChangeGameMode(3,0);
				}
			}
		}
		if(gameMode==3){
			Camera cam = GameObject.FindWithTag("MainCamera").camera;
			Ray ray = cam.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit = new RaycastHit();
			if(Input.touchCount<=1&&Input.GetMouseButton(0)){
				if (Physics.Raycast(ray, out hit, 100.0f)){
					// A press on CreditsBackBtn latches click, and a release still over it returns
					// to mode 0.
					if(hit.collider.name == "CreditsBackBtn"){
						click = true;
					}
				}
			}
			else if(Input.touchCount<=1&&!Input.GetMouseButton(0)&&click){
				click = false;
					if (Physics.Raycast(ray, out hit, 100.0f)){
					if(hit.collider.name == "CreditsBackBtn"){
						ChangeGameMode(0,0);
					}
				}
			}
		}
		if(gameMode==4){
			if(Input.touchCount<=1&&Input.GetMouseButton(0)){
				Vector3  v3 = Input.mousePosition;
				// Releasing inside the 425–607 by 38–114 area returns to mode 0.
				if(v3.x>425&&v3.x<607&&v3.y>38&&v3.y<114){
					if(!click)
						click = true;
				}
			}else if(Input.touchCount<=1&&!Input.GetMouseButton(0)&&click){
				Vector3  v3 = Input.mousePosition;
				click = false;
				if(v3.x>425&&v3.x<607&&v3.y>38&&v3.y<114){
					if(!click)
						ChangeGameMode(0,0);
				}
			}
		}
		
	}
	
	public void ReBuildGame() {

	}
	
	/// <summary>
	/// Stops both effect sounds before switching. Modes 1 and 2 call setGameMode before
	/// StartInit(level), mode 3 leaves the camera where it is, and any other gm only stores
	/// gameMode.
	/// </summary>
	public void ChangeGameMode (int gm, int level) {
		SmallSound.audio.Stop();
		LargeSound.audio.Stop();
		GameObject Fkamera = GameObject.FindWithTag("MainCamera");
		gameMode = gm;
		Texture2D menuTex;
		switch (gm){
		case 0:
			// menu_play shows while m1 is still 0, menu_continue once m1 holds anything else.
			if(PlayerPrefs.GetFloat("m"+1)==0){
				menuTex = Resources.Load("menu_play") as Texture2D;
			}else{
				menuTex = Resources.Load("menu_continue") as Texture2D;
			}
			renderer.material.mainTexture = menuTex;
			gamecube.GetComponent<GameScript>().setGameMode(0);
			Fkamera.transform.position = new Vector3(-29.41676f, 0, -10); 
			break;
		case 1:
			gamecube.GetComponent<GameScript>().setGameMode(1);
			gamecube.GetComponent<GameScript>().StartInit(level);
			Fkamera.transform.position = new Vector3(30.43951f, -1.072492f, -10); 
			break;
		case 2:
			gamecube.GetComponent<GameScript>().setGameMode(2);
			gamecube.GetComponent<GameScript>().StartInit(level);
			Fkamera.transform.position = new Vector3(-7.801219f, 5.74457f, -10); 
			break;
		case 3:
			gamecube.GetComponent<GameScript>().setGameMode(3);
			renderer.material.mainTexture = Resources.Load("credits_bg") as Texture2D;
			break;
		case 4:
			gamecube.GetComponent<GameScript>().setGameMode(4);
			Fkamera.transform.position = new Vector3(70, 0, -10); 
			break;	
		}
		
	}
	
}

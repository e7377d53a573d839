/*
 * Runs a grid-based pipe puzzle in Unity. It builds each level from numeric cell codes, draws the
 * level-select and in-game GUI, turns mouse or single-touch input into scrolling, button presses
 * and pipe taps, and decides when a level is won. StartInit clears the old level through
 * ResetGame, then LoadLevel creates clouds, houses and pipes and fills the pipes array and
 * matrix_types; StartInit must run before the gameplay branches of FixedUpdate, because it
 * allocates pipes. Flow is solved on a grid three times finer than the level: routingFillUp marks
 * lit cells and open-arm flags, and routing spreads values with runThrough and writes the results
 * back to each PipeScript. Game state sits in static fields, so every instance shares one level,
 * timer and set of matrices, and progress is kept in PlayerPrefs under "m" plus the level number.
 */
using UnityEngine;

public class GameScript : MonoBehaviour
{
	/// <summary>
	/// Template for every pipe LoadLevel creates; only its z coordinate is copied, while x and y
	/// come from the grid position.
	/// </summary>
	public GameObject Pipe;
	/// <summary>
	/// Cloned five times per level at its own position and named felho0 to felho4, which is how
	/// ResetGame finds the clones again.
	/// </summary>
	public GameObject Felho;
	/// <summary>
	/// House templates: LoadLevel picks one from each house cell code and moves its x by the cell
	/// column, keeping the template's y and z unless the code stacks copies.
	/// </summary>
	public GameObject House6464;
	public GameObject House64128;
	public GameObject House12832;
	public GameObject House12864;
	public GameObject House128128;
	public GameObject House128256;
	public GameObject House25664;
	public GameObject House256128;
	public GameObject House256256;
	public GameObject House256512;
	public GameObject House128512;
	/// <summary>
	/// Main camera, cached by Start; scrolling moves it and getElmozdult compares it with
	/// savedposi.
	/// </summary>
	static GameObject mcamera;
	/// <summary>
	/// Flow grid with three cells per level cell in each direction, so a level cell's block has its
	/// centre at (3a+1, 3b+1) and its four arms at the edge midpoints. Values: 0 empty, 1 to 4 a
	/// lit cell whose number gives the pipe type, -1 to -4 an open-arm flag, 10 and up a cell
	/// runThrough has already reached.
	/// </summary>
	private static int[,] matrix = new int[105,160];
	/// <summary>
	/// Same layout for the OwnBase pipe of a broken pipe, so the two layers on one level cell carry
	/// flow separately.
	/// </summary>
	private static int[,] matrix_bro = new int[105,160];
	/// <summary>
	/// Second place for an open-arm flag when routingFillUp finds a flag already in matrix at that
	/// cell, so neither flag is lost.
	/// </summary>
	private static int[,] matrix_flo = new int[105,160];
	/// <summary>
	/// Holds the pipe's index in pipes at each pipe's centre and four arm cells, letting routing
	/// map a grid cell back to its PipeScript; cells never set stay 0.
	/// </summary>
	private static int[,] matrix_types = new int[105,160];
	/// <summary>
	/// Number of entries in pipes, which is also the index the next pipe receives.
	/// </summary>
	static int pipecount;
	/// <summary>
	/// Number of code 111 broken pipes in the level; each adds a second object with a trailing b in
	/// its name that is kept outside pipes.
	/// </summary>
	static int pipebroc;
	/// <summary>
	/// Counter raised by setPipec; when it equals pipecount plus pipebroc, FixedUpdate runs
	/// searchNeighs on every pipe and pushes the counter past that sum.
	/// </summary>
	static int pipec;
	public GameObject Marker;
	bool flo;
	int h;
	static bool win = false;
	/// <summary>
	/// Result shared by routing and runThrough: routing sets it true, and any visited cell that
	/// still faces an open-arm flag sets it false.
	/// </summary>
	static bool ret; 
	/// <summary>
	/// Set when CheckEndGame reroutes a ptype 6 pipe; cleared by ResetGame and SetRouted.
	/// </summary>
	static bool routed = false;
	private Component myGame;
	/// <summary>
	/// Pipes of the current level in creation order, allocated with room for 1000 by StartInit;
	/// CheckEndGame only looks at the leading run of ptype 0 and 6 entries.
	/// </summary>
	static GameObject[] pipes;
	/// <summary>
	/// Level size in cells, set to 32 and 34 by StartInit; LoadLevel reads that many entries per
	/// level, and routing scans three times as many grid cells.
	/// </summary>
	static int world_height;
	static int world_width;
	/// <summary>
	/// start_time marks the last whole-second tick and gui_time counts elapsed seconds for the
	/// level; OnGUI advances both.
	/// </summary>
	static float start_time;
	static float gui_time;
	/// <summary>
	/// Level being played, which is also the suffix of its PlayerPrefs key and the index into
	/// defaultpts1.
	/// </summary>
	static int akt_level;
	static bool scrolling = false;
	/// <summary>
	/// Highest w and h index holding any nonzero level cell, raised by LoadLevel and reset by
	/// StartInit; together they bound how far the camera may scroll.
	/// </summary>
	static int scrollww=0;
	static int scrollwh=0;
	public GUIStyle guiStyle;
	/// <summary>
	/// Last mouse position seen, used as the reference for the next scroll delta and for hit tests
	/// on release.
	/// </summary>
	static Vector3 posi;
	/// <summary>
	/// Camera position when the current press began; any change from it marks the press as a scroll
	/// rather than a tap.
	/// </summary>
	static Vector3 savedposi;
	static int gamemode;	//0-menu 1-levelselect 2-gameplay
	/// <summary>
	/// Index of the newest house, or -1 when there is none; houses are named house0 up to this
	/// value, and ResetGame destroys that range.
	/// </summary>
	static int houses = -1;
	/// <summary>
	/// True while a press is held, so the release branches in FixedUpdate run once per press.
	/// </summary>
	bool click = false;
	public GameObject smallSound;
	public GameObject bigSound;
	public GameObject excellentSo;
	public GUIStyle yourText;

	/// <summary>
	/// While true, the timer stops, the pause overlay is drawn and only its resume and menu regions
	/// react.
	/// </summary>
	static bool isPaused = false;
	/// <summary>
	/// Target time in seconds indexed by level number 0 to 100. At or under the target earns three
	/// stars, up to a tenth more earns two, and anything beyond earns one; level 10's target of 30
	/// gives three up to 30 s, two for 31 to 33 s and one above.
	/// </summary>
	private int[] defaultpts1 = {0,20,30,30,20,30,20,20,30,30,30,35,30,45,35,50,50,60,60,90,120,120,90,120,150,120,120,120,180,120,150,200,120,120,120,120,90,150,150,120,150,120,180,180,150,120,120,120,150,150,120,120,150,180,120,180,180,180,150,120,200,180,240,120,240,240,180,180,180,180,180,180,240,240,360,240,240,360,180,240,360,300,300,240,360,240,300,360,360,300,360,300,240,240,240,360,300,240,300,300,300};
	/// <summary>
	/// Six tutorial overlay flags, read and written one-based through getTut and setTut.
	/// </summary>
	static bool[] tutorial = new bool[6];

	/// <summary>
	/// Countdown set from outside through setSlowing; FixedUpdate runs CheckEndGame only once it is
	/// zero or below, then sets it back to 100.
	/// </summary>
	static int slowing=100;
	/// <summary>
	/// Rating from 0 to 3, set by FixedUpdate on a win to pick the win panel art; OnGUI's
	/// level-select loop also overwrites it while choosing each button's star.
	/// </summary>
	int csillag=0;
	/// <summary>
	/// Latches set when a press starts over a button region and checked on release, so a press must
	/// both start and end on the same control before it acts.
	/// </summary>
	bool resetBtn = false;
	bool backBtn = false;
	bool pauseBtn = false;
	bool pipeBtn = false;

	/// <summary>
	/// Forwards only to the first pipe, and does nothing while the level has no pipes.
	/// </summary>
	public void setFpsSpeed(int y)
	{
		if(pipecount!=0)
			pipes[0].GetComponent<PipeScript>().setFpsSpeed(y);
	}

	/// <summary>
	/// True when the camera's x or y differs exactly from savedposi, meaning it has scrolled since
	/// the press began.
	/// </summary>
	public bool getElmozdult()
	{
		if(savedposi.x == mcamera.transform.position.x)
		{
			if(savedposi.y == mcamera.transform.position.y)
				return false;
		}
		return true;
	}

	public void setPause(bool b)
	{
		isPaused = b;
	}

	public bool getPause()
	{
		return isPaused;
	}

	/// <summary>
	/// One-based: i from 1 to 6 maps to tutorial[0] to tutorial[5]; 0 or 7 throws
	/// IndexOutOfRangeException.
	/// </summary>
	public bool getTut(int i)
	{
		return tutorial[i-1];
	}
	/// <summary>
	/// Stores the flag and shows or hides the object named Tut plus i, which must exist in the
	/// scene for the renderer lookup to succeed.
	/// </summary>
	public void setTut(int i,bool f)
	{
		tutorial[i-1] = f;
		GameObject.Find("Tut"+i).renderer.enabled = tutorial[i-1];
	}

	public bool getScroll()
	{
		return scrolling;
	}

	public void setGameMode(int f)
	{
		gamemode = f;
	}

	public bool GetWin()
	{
		return win;
	}

	/// <summary>
	/// Adds to pipec rather than replacing it.
	/// </summary>
	public void setPipec(int i)
	{
		pipec +=i;
	}

	/// <summary>
	/// Immediate-mode GUI for gamemode 1 (level select) and 2 (gameplay). Textures are loaded by
	/// name from Resources on every call and drawn at fixed pixel rects laid out for a 1024 pixel
	/// high screen.
	/// </summary>
	void OnGUI()
	{
		Texture t= null;
		float t1=0.0f;
		if (gamemode == 1) {
						//START
						t = Resources.Load ("GameBack") as Texture;
						// Back arrow near the bottom of the screen; FixedUpdate's level-select
						// branch tests the matching region 23..133 by 12..64 in bottom-up mouse
						// coordinates.
						GUI.DrawTexture (new Rect (0, 956, 151, 56), t, ScaleMode.ScaleToFit, true, 0);
			
						for (int i = 0; i < pipecount; i++) {				
								// Pipes named without a leading p are the numbered level buttons
								// LoadLevel makes in menu mode. The number serves as the label,
								// the PlayerPrefs suffix and the defaultpts1 index; the label
								// moves 5, 8 or 11 pixels left for one digit, two digits or 100,
								// so it sits over the button.
								if (pipes [i].name [0] != 'p') {
										//this turns the World to Screen Point
										Vector3 to2D = GameObject.FindWithTag ("MainCamera").camera.WorldToScreenPoint (pipes [i].transform.position);
										//draws stars or
										if (PlayerPrefs.GetFloat ("m" + pipes [i].name) > 0) {
												// A record above 0 is a best time, rated against
												// defaultpts1 with integer division: a target of 20
												// gives three stars up to 20, two for 21 and 22, and
												// one from 23.
												if ((int)PlayerPrefs.GetFloat ("m" + pipes [i].name) <= defaultpts1 [int.Parse (pipes [i].name)]) {
														csillag = 3;
												} else if ((int)PlayerPrefs.GetFloat ("m" + pipes [i].name) > defaultpts1 [int.Parse (pipes [i].name)] && (int)PlayerPrefs.GetFloat ("m" + pipes [i].name) <= defaultpts1 [int.Parse (pipes [i].name)] + defaultpts1 [int.Parse (pipes [i].name)] / 10) {
														csillag = 2;
												} else if ((int)PlayerPrefs.GetFloat ("m" + pipes [i].name) > defaultpts1 [int.Parse (pipes [i].name)] + defaultpts1 [int.Parse (pipes [i].name)] / 10) {
														csillag = 1;
												}
												Texture s = null;
												if (csillag == 3) {
														s = Resources.Load ("star_gold") as Texture2D;
												} else if (csillag == 2) {
														s = Resources.Load ("star_silver") as Texture2D;
												} else if (csillag == 1) {
														s = Resources.Load ("star_bronz") as Texture2D;
												}
								// WorldToScreenPoint counts y from the bottom and GUI from the
								// top, so 752 + 256 - y, that is 1008 - y, flips the point and
								// centres the 32 pixel icon on it; the 64 pixel icons below
								// subtract another 16 to stay centred.
								GUI.DrawTexture (new Rect (to2D.x - 16, 752 - to2D.y + 256, 32, 32), s, ScaleMode.ScaleToFit, true, 0);
										} else if (PlayerPrefs.GetFloat ("m" + pipes [i].name) == 0) {
										// A record of 0 means the level is open but not yet
										// finished; -1, written by Start, means locked.
										Texture s = Resources.Load ("opened") as Texture2D;
										GUI.DrawTexture (new Rect (to2D.x - 16-16, 752 - to2D.y - 16 + 256, 64, 64), s, ScaleMode.ScaleToFit, true, 0);
										} else if(PlayerPrefs.GetFloat ("m" + pipes [i].name) == -1){
												Texture s = Resources.Load ("locked") as Texture2D;
												GUI.DrawTexture (new Rect (to2D.x - 16-16, 752 - to2D.y - 16 + 256, 64, 64), s, ScaleMode.ScaleToFit, true, 0);
										}

										//writes number on the Levels
										if(int.Parse(pipes[i].name) < 10)
											GUI.Label (new Rect (to2D.x - 5, 759 - to2D.y+256, 50, 50),pipes [i].name);
										else if (int.Parse(pipes[i].name) == 100)
											GUI.Label (new Rect (to2D.x - 11, 759 - to2D.y+256, 50, 50),pipes [i].name);
										else
											GUI.Label (new Rect (to2D.x - 8, 759 - to2D.y+256, 50, 50),pipes [i].name);
								}
						}
				} else if (gamemode == 2) {
						// Gameplay HUD with back, reset and pause along the top. FixedUpdate's hit
						// regions match these rects after flipping y against 1024.
						t = Resources.Load ("GameBack") as Texture;
						GUI.DrawTexture (new Rect (0, 10, 75, 28), t, ScaleMode.ScaleToFit, true, 0);
						t = Resources.Load ("reset") as Texture;
						GUI.DrawTexture (new Rect (366, 10, 48, 48), t, ScaleMode.ScaleToFit, true, 0);
						if (!win) {
								t = Resources.Load ("pause") as Texture;
								GUI.DrawTexture (new Rect (536, 6, 64, 64), t, ScaleMode.ScaleToFit, true, 0);
						}

						t = Resources.Load ("timergoldbg") as Texture;
						GUI.DrawTexture (new Rect (391, 10, 176, 56), t, ScaleMode.ScaleToFit, true, 0);

						// gui_time counts only while neither paused nor won, one second per OnGUI
						// call that finds a full second has passed. The labels below print it as
						// minutes:seconds with a zero pad, so 65 shows 1:05 and 75 shows 1:15.
						if (!isPaused && !win && Time.time - start_time >= 1) {//Timer calculation
								gui_time++;
								start_time = Time.time;
						}
						//Displaying Timer
						if (Mathf.Round (gui_time % 60) < 10)
								GUI.Label (new Rect (501, 15, 170, 30), (int)gui_time / 60 + ":0" + ((int)gui_time % 60 != 60 ? (int)gui_time % 60 : 0) + "");
						else
								GUI.Label (new Rect (501, 15, 170, 30), (int)gui_time / 60 + ":" + ((int)gui_time % 60 != 60 ? (int)gui_time % 60 : 0) + "");

						// //Displaying Levelnum
						GUI.Label (new Rect (431, 15, 170, 30), "Level " + akt_level);

						// //Displaying Best Time
						if (PlayerPrefs.GetFloat ("m" + akt_level) > 0 && PlayerPrefs.GetFloat ("m" + akt_level) < defaultpts1 [akt_level])//if there is a minimum save in playerprefs and its not above the max point then it will be displayed
								t1 = PlayerPrefs.GetFloat ("m" + akt_level);
						else
								t1 = defaultpts1 [akt_level];
						// The best time shown is the stored record only when it beats the target,
						// otherwise the target itself, so a level-1 record of 25 s shows as 0:20.
						if (Mathf.Round (t1 % 60) < 10)
								GUI.Label (new Rect (431, 40, 170, 30), "Best Time: " + (int)(t1 / 60) + ":0" + ((int)(t1 % 60) != 60 ? (int)(t1 % 60) : 0) + "");
						else
								GUI.Label (new Rect (431, 40, 170, 30), "Best Time: " + (int)(t1 / 60) + ":" + ((int)(t1 % 60) != 60 ? (int)(t1 % 60) : 0) + "");

						//win panel
						if (win) {
								// Once won, the dimmed pause icon replaces the live one and the
								// panel below shows art chosen by csillag.
								t = Resources.Load ("pause_inactive") as Texture;
								GUI.DrawTexture (new Rect (536, 6, 64, 64), t, ScaleMode.ScaleToFit, true, 0);
								

								//stars
								if (csillag == 3) {
										// Three stars use the excellent art with three gold icons,
										// two use the good art with two silver, one uses the
										// welldone art with one bronze; 0 draws no rating art.
										t = Resources.Load ("excellent") as Texture;
										GUI.DrawTexture (new Rect (44, 64, 512, 256), t, ScaleMode.ScaleToFit, true, 0);
					
										t = Resources.Load ("star_goldb") as Texture;
										GUI.DrawTexture (new Rect (204, 352, 64, 64), t, ScaleMode.ScaleToFit, true, 0);
										GUI.DrawTexture (new Rect (268, 352, 64, 64), t, ScaleMode.ScaleToFit, true, 0);
										GUI.DrawTexture (new Rect (332, 352, 64, 64), t, ScaleMode.ScaleToFit, true, 0);
								} else if (csillag == 2) {
										t = Resources.Load ("good") as Texture;
										GUI.DrawTexture (new Rect (172, 64, 256, 256), t, ScaleMode.ScaleToFit, true, 0);
					
										t = Resources.Load ("star_silverb") as Texture;
										GUI.DrawTexture (new Rect (300, 352, 64, 64), t, ScaleMode.ScaleToFit, true, 0);
										GUI.DrawTexture (new Rect (236, 352, 64, 64), t, ScaleMode.ScaleToFit, true, 0);
								} else if (csillag == 1) {
										t = Resources.Load ("welldone") as Texture;
										GUI.DrawTexture (new Rect (44, 64, 512, 256), t, ScaleMode.ScaleToFit, true, 0);
					
										t = Resources.Load ("star_bronzb") as Texture;
										GUI.DrawTexture (new Rect (284, 352, 64, 64), t, ScaleMode.ScaleToFit, true, 0);
								}

								// Same minutes:seconds formatting as the running timer, using
								// gui_time as it stood when the win was detected.
								if (Mathf.Round (gui_time % 60) < 10)
										GUI.Label (new Rect (236, 512, 200, 30), "Your Time: " + (int)gui_time / 60 + ":0" + ((int)gui_time % 60 != 60 ? (int)gui_time % 60 : 0) + "", yourText);
								else
										GUI.Label (new Rect (236, 512, 200, 30), "Your Time: " + (int)gui_time / 60 + ":" + ((int)gui_time % 60 != 60 ? (int)gui_time % 60 : 0) + "", yourText);
				
								// Drawn 600 to 664 pixels from the top, which covers the 361..414
								// band FixedUpdate tests from the bottom.
								t = Resources.Load ("continue") as Texture;
								GUI.DrawTexture (new Rect (172, 600, 256, 64), t, ScaleMode.ScaleToFit, true, 0);
						}

						// The grey screen covers the whole 1024 square, then the resume and
						// back-to-menu buttons are drawn over it; FixedUpdate tests their regions
						// on release.
						if (isPaused) {//Pause menu
								t = Resources.Load ("grey_screen") as Texture;
								GUI.DrawTexture (new Rect (0, 0, 1024, 1024), t, ScaleMode.ScaleToFit, true, 0);

								//resume
								t = Resources.Load ("resume") as Texture;
								GUI.DrawTexture (new Rect (172, 320, 256, 64), t, ScaleMode.ScaleToFit, true, 0);

								//back to menu
								t = Resources.Load ("backtomenu") as Texture;
								GUI.DrawTexture (new Rect (172, 512, 256, 64), t, ScaleMode.ScaleToFit, true, 0);
						}
				}
	}

	/// <summary>
	/// Runs once: finds the camera, clears scroll and house state, and makes sure every level has a
	/// PlayerPrefs record.
	/// </summary>
	void Start () {
		scrolling = false;
		mcamera = GameObject.FindWithTag("MainCamera");
		houses = -1;
		savedposi = mcamera.transform.position;
		pipec = 0;

		// Only missing keys are written: each becomes -1 (locked) except level 1, which starts at
		// 0 (open). Existing times and unlocks stay untouched.
		for (int i =1; i<=100;i++) {
						if (!PlayerPrefs.HasKey ("m" + i)) {
								PlayerPrefs.SetFloat ("m" + i, -1);
								if(i==1)PlayerPrefs.SetFloat ("m" + i, 0);
						}
		}
	}
	
	/// <summary>
	/// Builds level pnum from Levels.levels[pnum, w, h]: each code becomes a house, a pipe or
	/// nothing, and pipes enter pipes and matrix_types in scan order. It expects StartInit to have
	/// run ResetGame, zeroed the counters and allocated pipes first.
	/// </summary>
	private void LoadLevel (int pnum) {
		smallSound.audio.Stop ();
		bigSound.audio.Stop ();
				houses = -1;
				// Levels 1, 6, 9, 13 and 100 open tutorial overlays 2, 4, 5, 3 and 6; FixedUpdate
				// hides the first three on a win and the last two on a scroll.
				if(pnum==1)setTut(2,true);
				else if(pnum == 6)setTut(4,true);
				else if(pnum == 9)setTut(5,true);
				else if(pnum == 13)setTut(3,true);
				else if(pnum == 100)setTut(6,true);


				double m;
				int k = 1;
				bool f = false;
				float elt = 0.0f;
				float elt1 = 0.0f;
		
				// In menu mode, pipes of codes 100 to 109 are moved 37 units right and 6.8 units
				// down from their grid position.
				if(GameObject.Find("MenuCube").GetComponent<MenuScript>().gameMode == 1)
				{
					elt = 37;
					elt1 = -6.8f;
				}

				// Clouds are created anew for each level and need the felho names so ResetGame can
				// destroy them.
				for (int i = 0; i < 5; i++) {
						GameObject fl = (GameObject)Instantiate (Felho, new Vector3 (Felho.transform.position.x, Felho.transform.position.y, Felho.transform.position.z), Quaternion.identity);
						fl.name = "felho" + i;
				}
				// w walks rows and h walks columns; world y drops 0.625 per row and world x grows
				// 0.625 per column.
				for (int w = 0; w < world_width; w++) {
						for (int h = 0; h < world_height; h++) {
								// Codes are doubles. The integer part chooses a house family or
								// pipe kind, and for houses the first decimal picks the art or
								// stack height; every branch compares with exact double equality.
								m = base.GetComponent<Levels> ().levels [pnum, w, h];	//setting the field value to the value from the level data
								
								// Any nonzero cell widens the scroll bounds, even one that no
								// branch below turns into an object.
								if(m != 0){
									if(w > scrollww)scrollww = w;	//logging size
									if(h > scrollwh) scrollwh = h;	//logging size
								}
				
								// b family: 2.4 and 2.5 are shifted a full cell right of the
								// column, the rest half a cell.
								if (m == 2 || m == 2.1 || m == 2.2 || m == 2.3 || m == 2.4 || m == 2.5 || m == 2.9) {	//instaniate houses
										houses++;
										GameObject Hse =null;
										if(m == 2.4)
											Hse = (GameObject)Instantiate (House128128, new Vector3 (House128128.transform.position.x + h * 0.625f+0.625f, House128128.transform.position.y, House128128.transform.position.z), Quaternion.identity);
										if(m == 2.5)
											Hse = (GameObject)Instantiate (House128128, new Vector3 (House128128.transform.position.x + h * 0.625f+0.625f, House128128.transform.position.y, House128128.transform.position.z), Quaternion.identity);
										else if(m != 2.4 && m != 2.5)
											Hse = (GameObject)Instantiate (House128128, new Vector3 (House128128.transform.position.x + h * 0.625f+0.3125f, House128128.transform.position.y, House128128.transform.position.z), Quaternion.identity);
										// The tenth digit is taken as (m - 2) * 10 + 0.5
										// truncated, because 2.3 - 2 as a double is slightly under
										// 0.3; without the 0.5, 2.3 would load b2 instead of b3.
										Texture2D tpng;
										if(m == 2.4)
											tpng = Resources.Load ("b4") as Texture2D;
										else
											tpng = Resources.Load ("b" + (int)((m - 2) * 10 + 0.5)) as Texture2D;
										tpng.wrapMode = TextureWrapMode.Repeat;
										Hse.renderer.material.mainTexture = tpng;
										Hse.name = "house" + houses;
								}
				
								// 2.6 uses the tall 128256 template with no shift inside the cell,
								// and art b6.
								if (m == 2.6) {	//instaniate houses
										houses++;
										GameObject Hse = (GameObject)Instantiate (House128256, new Vector3 (House128256.transform.position.x + h * 0.625f, House128256.transform.position.y, House128256.transform.position.z), Quaternion.identity);
										Texture2D tpng = Resources.Load ("b6") as Texture2D;
										tpng.wrapMode = TextureWrapMode.Repeat;
										Hse.renderer.material.mainTexture = tpng;
										Hse.name = "house" + houses;
								}
				
								// 2.7 uses the wide 256128 template; its art resolves to b7
								// through the same rounding.
								if (m == 2.7) {	//instaniate houses
										houses++;
										GameObject Hse = (GameObject)Instantiate (House256128, new Vector3 (House256128.transform.position.x + h * 0.625f+0.3125f, House256128.transform.position.y, House256128.transform.position.z), Quaternion.identity);
										Texture2D tpng = Resources.Load ("b" + (int)((m - 2) * 10 + 0.5)) as Texture2D;
										tpng.wrapMode = TextureWrapMode.Repeat;
										Hse.renderer.material.mainTexture = tpng;
										Hse.name = "house" + houses;
								}
				
								// Same placement as 2.6, but with art c6.
								if (m == 3.6) {	//instaniate houses
										houses++;
										GameObject Hse = (GameObject)Instantiate (House128256, new Vector3 (House128256.transform.position.x + h * 0.625f, House128256.transform.position.y, House128256.transform.position.z), Quaternion.identity);
										Texture2D tpng = Resources.Load ("c6") as Texture2D;
										tpng.wrapMode = TextureWrapMode.Repeat;
										Hse.renderer.material.mainTexture = tpng;
										Hse.name = "house" + houses;
								}
				
								// 2.8, 3 and 4.8 share the 256256 template shifted one and a half
								// cells, with art b8, c0 and d8.
								if (m == 2.8 || m == 3f || m == 4.8) {	//instaniate houses
										houses++;
										GameObject Hse = (GameObject)Instantiate (House256256, new Vector3 (House256256.transform.position.x + h * 0.625f+0.9375f, House256256.transform.position.y, House256256.transform.position.z), Quaternion.identity);
										Texture2D tpng;
										if(m == 3)
											tpng = Resources.Load ("c0") as Texture2D;
										else if(m == 4.8)
											tpng = Resources.Load ("d8") as Texture2D;											
										else 
											tpng = Resources.Load ("b8") as Texture2D;
										tpng.wrapMode = TextureWrapMode.Repeat;
										Hse.renderer.material.mainTexture = tpng;
										Hse.name = "house" + houses;
								}
				
								// 3.1 is the only code that uses the small 6464 template, with art
								// c1.
								if (m == 3.1) {	//instaniate houses
										houses++;
										GameObject Hse = (GameObject)Instantiate (House6464, new Vector3 (House6464.transform.position.x + h * 0.625f+0.3125f, House6464.transform.position.y, House6464.transform.position.z), Quaternion.identity);
										Texture2D tpng = Resources.Load ("c1") as Texture2D;
										tpng.wrapMode = TextureWrapMode.Repeat;
										Hse.renderer.material.mainTexture = tpng;
										Hse.name = "house" + houses;
								}
				
								// 3.2 uses the 128128 template and gets art c2 through the rounded
								// tenth digit.
								if (m == 3.2) {	//instaniate houses
										houses++;
										GameObject Hse = (GameObject)Instantiate (House128128, new Vector3 (House128128.transform.position.x + h * 0.625f+0.3125f, House128128.transform.position.y, House128128.transform.position.z), Quaternion.identity);
										Texture2D tpng = Resources.Load ("c" + (int)((m - 3) * 10 + 0.5)) as Texture2D;
										tpng.wrapMode = TextureWrapMode.Repeat;
										Hse.renderer.material.mainTexture = tpng;
										Hse.name = "house" + houses;
								}
				
								// Tall 128256 template for these six codes: 3.7 and 4.5 shift a
								// full cell, the rest half a cell. Codes under 4 load c art and
								// the others d art, so 4.6 gives d6.
								if (m == 3.3 || m == 3.4 || m == 3.5 || m == 3.7||m == 4.5||m == 4.6) {	//instaniate houses
										houses++;
					
										GameObject Hse;
										if(m == 3.7)
											Hse = (GameObject)Instantiate (House128256, new Vector3 (House128256.transform.position.x + h * 0.625f+0.625f, House128256.transform.position.y, House128256.transform.position.z), Quaternion.identity);
										else if(m == 4.5)
											Hse = (GameObject)Instantiate (House128256, new Vector3 (House128256.transform.position.x + h * 0.625f+0.625f, House128256.transform.position.y, House128256.transform.position.z), Quaternion.identity);
										else
											Hse = (GameObject)Instantiate (House128256, new Vector3 (House128256.transform.position.x + h * 0.625f+0.3125f, House128256.transform.position.y, House128256.transform.position.z), Quaternion.identity);
										Texture2D tpng;
										if(m < 4)
											tpng = Resources.Load ("c" + (int)((m - 3) * 10 + 0.5)) as Texture2D;
										else
											tpng = Resources.Load ("d" + (int)((m - 4) * 10 + 0.5)) as Texture2D;
										// These name the same art as the rounded computed name.
										if(m == 3.3)tpng = Resources.Load ("c3") as Texture2D;											
										if(m == 3.4)tpng = Resources.Load ("c4") as Texture2D;
										if(m == 3.5)tpng = Resources.Load ("c5") as Texture2D;
										tpng.wrapMode = TextureWrapMode.Repeat;
										Hse.renderer.material.mainTexture = tpng;
										Hse.name = "house" + houses;
								}
				
								// 4 to 4.4 use the 128512 template with art d0 to d4; only 4.4 is
								// shifted a full cell.
								if (m == 4 || m == 4.1 || m == 4.2 || m == 4.3 || m == 4.4) {	//instaniate houses
										houses++;
										GameObject Hse; 
										if(m == 4.4)
											Hse = (GameObject)Instantiate (House128512, new Vector3 (House128512.transform.position.x + h * 0.625f+0.625f, House128512.transform.position.y, House128512.transform.position.z), Quaternion.identity);
										else
											Hse = (GameObject)Instantiate (House128512, new Vector3 (House128512.transform.position.x + h * 0.625f+0.3125f, House128512.transform.position.y, House128512.transform.position.z), Quaternion.identity);
										Texture2D tpng = Resources.Load ("d" + (int)((m - 4) * 10 + 0.5)) as Texture2D;
										tpng.wrapMode = TextureWrapMode.Repeat;
										Hse.renderer.material.mainTexture = tpng;
										Hse.name = "house" + houses;
								}
				
								// Template 256512 shifted one and a half cells, with art d7.
								if (m == 4.7) {	//instaniate houses
										houses++;
										GameObject Hse = (GameObject)Instantiate (House256512, new Vector3 (House256512.transform.position.x + h * 0.625f+0.625f+0.3125f, House256512.transform.position.y, House256512.transform.position.z), Quaternion.identity);
										Texture2D tpng = Resources.Load ("d" + (int)((m - 4) * 10 + 0.5)) as Texture2D;
										tpng.wrapMode = TextureWrapMode.Repeat;
										Hse.renderer.material.mainTexture = tpng;
										Hse.name = "house" + houses;
								}
				
								// Code 5 is a single house with art e0. Codes 5.1 to 5.5 stack
								// 12832 blocks with art e1, each tenth raising the copy 0.4 units,
								// so 5.3 sits 0.8 above the template.
								if (m == 5 || m == 5.1 || m == 5.2 || m == 5.3 || m == 5.4 || m == 5.5) {	//instaniate houses
										houses++;
										int s = 0;
										if (m == 5.1)
												s = 0;
										else if (m == 5.2)
												s = 1;
										else if (m == 5.3)
												s = 2;
										else if (m == 5.4)
												s = 3;
										else if (m == 5.5)
												s = 4;


									GameObject Hse;
									if (m == 5)
										Hse = (GameObject)Instantiate (House128128, new Vector3 (House128128.transform.position.x + h * 0.625f+0.3125f, House128128.transform.position.y , House128128.transform.position.z), Quaternion.identity);
									else
										Hse = (GameObject)Instantiate (House12832, new Vector3 (House12832.transform.position.x + h * 0.625f + 0.3125f, House12832.transform.position.y + s * 0.4f, House12832.transform.position.z), Quaternion.identity);
									

										Texture2D tpng;
										if (m == 5)
												tpng = Resources.Load ("e0") as Texture2D;
										else
												tpng = Resources.Load ("e1") as Texture2D;
										
										tpng.wrapMode = TextureWrapMode.Repeat;
										Hse.renderer.material.mainTexture = tpng;
										Hse.name = "house" + houses;
								}
				
				
								// Like the 5 family: 6 alone gets art f0, while 6.1 to 6.5 stack
								// 12864 blocks with art f1 from y 12.36086 in 0.6 steps, so 6.3
								// sits at 13.56086.
								if (m == 6 || m == 6.1 || m == 6.2 || m == 6.3 || m == 6.4 || m == 6.5) {	//instaniate houses
										houses++;
										int s = 0;
										if (m == 6.1)
												s = 0;
										else if (m == 6.2)
												s = 1;
										else if (m == 6.3)
												s = 2;
										else if (m == 6.4)
												s = 3;
										else if (m == 6.5)
												s = 4;

									GameObject Hse;
									if (m == 6)
										Hse = (GameObject)Instantiate (House128128, new Vector3 (House128128.transform.position.x + h * 0.625f+0.625f, House128128.transform.position.y, House128128.transform.position.z), Quaternion.identity);
									else
										Hse = (GameObject)Instantiate (House12864, new Vector3 (House12864.transform.position.x + h * 0.625f + 0.625f, 12.36086f + s * 0.6f, House12864.transform.position.z), Quaternion.identity);
							
										Texture2D tpng;
										if (m == 6)
												tpng = Resources.Load ("f0") as Texture2D;
										else
												tpng = Resources.Load ("f1") as Texture2D;
										tpng.wrapMode = TextureWrapMode.Repeat;
										Hse.renderer.material.mainTexture = tpng;
										Hse.name = "house" + houses;
								}
								// Same pattern as the 6 family, with g art and a base y of
								// 12.3618.
								if (m == 7 || m == 7.1 || m == 7.2 || m == 7.3 || m == 7.4 || m == 7.5) {	//instaniate houses
										houses++;
										int s = 0;
										if (m == 7.1)
												s = 0;
										else if (m == 7.2)
												s = 1;
										else if (m == 7.3)
												s = 2;
										else if (m == 7.4)
												s = 3;
										else if (m == 7.5)
												s = 4;
					
					
								GameObject Hse;
								if (m == 7)
									Hse = (GameObject)Instantiate (House128128, new Vector3 (House128128.transform.position.x + h * 0.625f+0.625f, House128128.transform.position.y, House128128.transform.position.z), Quaternion.identity);
								else
									Hse = (GameObject)Instantiate (House12864, new Vector3 (House12864.transform.position.x + h * 0.625f + 0.625f, 12.3618f + s * 0.6f, House12864.transform.position.z), Quaternion.identity);
					
					
										Texture2D tpng;
										if (m == 7)
												tpng = Resources.Load ("g0") as Texture2D;
										else
												tpng = Resources.Load ("g1") as Texture2D;
										tpng.wrapMode = TextureWrapMode.Repeat;
										Hse.renderer.material.mainTexture = tpng;
										Hse.name = "house" + houses;
								}
				
								// Codes 100 to 109 are w pipes whose last digit goes to
								// setPipeDefaults. Grid cell (w, h) maps to x -12.18446 + 0.625 h
								// and y 13.43354 - 0.625 w, plus the menu offsets.
								if (m >= 100 && m < 110) {	//instaniate s pipes
										GameObject Ppe = (GameObject)Instantiate (Pipe, new Vector3 (-12.184460f + h * 0.625f+elt, 13.43354f - 0.625f*w+elt1, Pipe.transform.position.z), Quaternion.identity);
					
										// In menu mode, the subtype 1 w pipes on every third row
										// from 2 to 23, columns 3 to 15, become level buttons
										// numbered in a serpentine. Row 2 gets 1 to 13 left to
										// right, then k jumps to 26 and row 5 counts down from 26
										// to 14; from k 96 on, the name is k minus 4.
										if(GameObject.Find("MenuCube").GetComponent<MenuScript>().gameMode == 1 && (w==2|| w==5 || w==8 || w==11 || w== 14 || w==17 || w==20 || w==23)&& h>=3 && h<=15 && m-100 == 1)
										{
											if(k>=96) Ppe.name = (k-4)+"";
											else Ppe.name = k+"";

											// f holds the direction; at column 15 the turn adds 12
											// after a left-to-right row and 14 after a
											// right-to-left one, landing on the next row's first
											// number.
											if(!f)k++;else k--;
											if(h==15){
												if(f){
													f = false;k+=14;
												}
												else{
													f=true;k+=12;
												}
											}
										}
										else
										Ppe.name = "p" + w + "" + h;

										// The last argument is pipecount, the index this pipe
										// receives in pipes.
										Ppe.GetComponent<PipeScript>().setPipeDefaults ("wPipe", (int)(m - 100), w , h,pipecount);
										// Marks the pipe's centre and its four arm cells with its
										// index, leaving the block corners unset; rows come from h
										// and columns from w.
										matrix_types [3 * h + 1, 3 * w + 1] = pipecount;	//pipe 2x2 tiled in global matrix
										matrix_types [3 * h + 1, 3 * w ] = pipecount;			//pipe 2x2 tiled in global matrix
										matrix_types [3 * h + 1, 3 * w+ 2] = pipecount;	//pipe 2x2 tiled in global matrix
										matrix_types [3 * h, 3 * w + 1] = pipecount;		//pipe 2x2 tiled in global matrix
										matrix_types [3 * h+ 2, 3 * w + 1] = pipecount;	//pipe 2x2 tiled in global matrix

										// Stored before pipecount grows, so the index written into
										// matrix_types names this entry.
										pipes [pipecount] = Ppe;
										pipecount++;
								}
				
				
				
								// Code 111 builds two pipes at one spot. The first sits 0.625
								// nearer the camera, is named with a trailing b and stays outside
								// pipes; the second, under the normal name, is stored. Both get
								// subtype 1 and the same index.
								if (m == 111) {	//instaniate Broken Pipe
								GameObject Ppe = (GameObject)Instantiate (Pipe, new Vector3 (-12.184460f + h * 0.625f, 13.43354f - 0.625f*w, Pipe.transform.position.z-0.625f), Quaternion.identity);
								Ppe.name = "p" + w + "" + h+"b";
										
										Ppe.GetComponent<PipeScript>().setPipeDefaults ("wPipe", (int)(m - 110), w , h,pipecount);
										Ppe = (GameObject)Instantiate (Pipe, new Vector3 (-12.184460f + h * 0.625f, 13.43354f - 0.625f*w, Pipe.transform.position.z), Quaternion.identity);
										Ppe.name = "p" + w + "" + h;
										
										Ppe.GetComponent<PipeScript>().setPipeDefaults ("wPipe", (int)(m - 110), w , h,pipecount);
										matrix_types [3 * h + 1, 3 * w + 1] = pipecount;	//pipe 2x2 tiled in global matrix
										matrix_types [3 * h + 1, 3 * w ] = pipecount;			//pipe 2x2 tiled in global matrix
										matrix_types [3 * h + 1, 3 * w+ 2] = pipecount;	//pipe 2x2 tiled in global matrix
										matrix_types [3 * h, 3 * w + 1] = pipecount;		//pipe 2x2 tiled in global matrix
										matrix_types [3 * h+ 2, 3 * w + 1] = pipecount;	//pipe 2x2 tiled in global matrix
										
										pipes [pipecount] = Ppe;
										pipecount++;
										// pipebroc counts these pairs and enters the target that
										// pipec must reach in FixedUpdate.
										pipebroc++;
								}
				
								// 200 to 209 are t pipes, the 300s o pipes and the 400s x pipes,
								// each with the last digit as subtype and none shifted by the menu
								// offsets.
								if (m >= 200 && m < 210) {	//instaniate t pipes
					GameObject Ppe = (GameObject)Instantiate (Pipe, new Vector3 (-12.184460f + h * 0.625f, 13.43354f - 0.625f*w, Pipe.transform.position.z), Quaternion.identity);
					Ppe.name = "p" + w + "" + h;
										
										Ppe.GetComponent<PipeScript>().setPipeDefaults ("tPipe", (int)(m - 200), w , h,pipecount);
										matrix_types [3 * h + 1, 3 * w + 1] = pipecount;		//pipe 2x2 tiled in global matrix
										matrix_types [3 * h + 1, 3 * w ] = pipecount;			//pipe 2x2 tiled in global matrix
										matrix_types [3 * h + 1, 3 * w+ 2] = pipecount;		//pipe 2x2 tiled in global matrix
										matrix_types [3 * h, 3 * w + 1] = pipecount;			//pipe 2x2 tiled in global matrix
										matrix_types [3 * h+ 2, 3 * w + 1] = pipecount;		//pipe 2x2 tiled in global matrix
										
										pipes [pipecount] = Ppe;
										pipecount++;
								}
				
								if (m >= 300 && m < 310) {	//instaniate o pipes
					GameObject Ppe = (GameObject)Instantiate (Pipe, new Vector3 (-12.184460f + h * 0.625f, 13.43354f - 0.625f*w, Pipe.transform.position.z), Quaternion.identity);
					Ppe.name = "p" + w + "" + h;
										
										Ppe.GetComponent<PipeScript>().setPipeDefaults ("oPipe", (int)(m - 300), w , h,pipecount);
										matrix_types [3 * h + 1, 3 * w + 1] = pipecount;		//pipe 2x2 tiled in global matrix
										matrix_types [3 * h + 1, 3 * w ] = pipecount;			//pipe 2x2 tiled in global matrix
										matrix_types [3 * h + 1, 3 * w+ 2] = pipecount;		//pipe 2x2 tiled in global matrix
										matrix_types [3 * h, 3 * w + 1] = pipecount;			//pipe 2x2 tiled in global matrix
										matrix_types [3 * h+ 2, 3 * w + 1] = pipecount;		//pipe 2x2 tiled in global matrix
										
										pipes [pipecount] = Ppe;
										pipecount++;
								}
				
								if (m >= 400 && m < 410) {	//instaniate x pipes
					GameObject Ppe = (GameObject)Instantiate (Pipe, new Vector3 (-12.184460f + h * 0.625f, 13.43354f - 0.625f*w, Pipe.transform.position.z), Quaternion.identity);
					Ppe.name = "p" + w + "" + h;
										
										Ppe.GetComponent<PipeScript> ().setPipeDefaults ("xPipe", (int)(m - 400), w , h,pipecount);
										matrix_types [3 * h + 1, 3 * w + 1] = pipecount;		//pipe 2x2 tiled in global matrix
										matrix_types [3 * h + 1, 3 * w ] = pipecount;			//pipe 2x2 tiled in global matrix
										matrix_types [3 * h + 1, 3 * w+ 2] = pipecount;		//pipe 2x2 tiled in global matrix
										matrix_types [3 * h, 3 * w + 1] = pipecount;			//pipe 2x2 tiled in global matrix
										matrix_types [3 * h+ 2, 3 * w + 1] = pipecount;		//pipe 2x2 tiled in global matrix
										pipes [pipecount] = Ppe;
										pipecount++;
								}
						}
				}
		
		
		
				// Levels above 20 use the ride ground texture instead of grass on both ground
				// objects.
				Texture2D png = Resources.Load ("grass") as Texture2D;
				if(pnum > 20)png = Resources.Load ("ride") as Texture2D;
				GameObject.Find ("Grass1").renderer.material.mainTexture = png;
				GameObject.Find ("Grass2").renderer.material.mainTexture = png;

				bool B = false;		//is he big
				bool F = false;		//is he forest

				// Levels above 35 show the building backdrop with the big sound; others show woods
				// with the small sound, except level 0, which plays no sound.
				if(pnum > 35){
					B = true;
					bigSound.audio.Play();
				}
				else
				{
					F = true;
					if(pnum!=0)
					smallSound.audio.Play();
				}
		
				GameObject.Find ("Woods1").renderer.enabled = F;
				GameObject.Find ("Woods2").renderer.enabled = F;
				GameObject.Find ("Woods3").renderer.enabled = F;
		
				GameObject.Find ("Building1").renderer.enabled = B;
				GameObject.Find ("Building2").renderer.enabled = B;
				GameObject.Find ("Building3").renderer.enabled = B;
		}
	
	/// <summary>
	/// Tears down the current level: hides the tutorials, destroys clouds, houses and pipes found
	/// by name, and clears the four matrices and counters. It must run while pipes and pipecount
	/// still describe the old level.
	/// </summary>
	void ResetGame () {
		for(int a = 1; a <= 6;a++)
		{
			setTut(a,false);
		}

		for (int i = 0; i < 5; i++) {		//Destroys clouds
						if (GameObject.Find ("felho" + i) != null) {
								Destroy (GameObject.Find ("felho" + i));
						}
				}

				// Inclusive bound, because houses holds the last index rather than a count.
				for (int i = 0; i <= houses; i++) {	//Destroys houses
						if (GameObject.Find ("house" + i) != null) {
								Destroy (GameObject.Find ("house" + i));
						}
				}
				// killWaves runs on each pipe and on its b twin before either is destroyed.
				for (int i =0; i < pipecount;i++) {
						pipes[i].GetComponent<PipeScript>().killWaves();
						if(GameObject.Find(pipes[i].GetComponent<PipeScript>().name+"b") != null) 
						{
								GameObject.Find(pipes[i].GetComponent<PipeScript>().name+"b").GetComponent<PipeScript>().killWaves();
								Destroy (GameObject.Find(pipes[i].GetComponent<PipeScript>().name+"b"));
						
						}
						Destroy (pipes[i]);
						}//destroys pipes

				// Clears all 105 by 160 cells, not only the part the level used.
				for (int h = 0; h < 160; h++) {
						for (int w = 0; w < 105; w++) {
					matrix[w,h]=0;
					matrix_types[w,h]=0;
					matrix_flo[w,h]=0;
					matrix_bro[w,h]=0;
						}
				}
				// The pipes array itself is left in place here; StartInit replaces it.
				csillag = 0;
				win = false;
				routed = false;
				houses = -1;
				pipecount = 0;
				pipebroc = 0;
				pipec = 0;
	}
	
	public void setSlowing(int s)
	{
		slowing = s;
	}

	/// <summary>
	/// Runs each physics step: first the neighbour search trigger, then input and win checks for
	/// the current gamemode. Mouse coordinates count y from the bottom, so each hit region is the
	/// drawn GUI rect flipped against 1024; for example, back is drawn at y 10..38 and tested at
	/// 985..1012.
	/// </summary>
	public void FixedUpdate()
	{
		//patch
		if(pipec == pipecount+pipebroc)
		{
			for (int i =0;i<pipecount;i++) {
				pipes[i].GetComponent<PipeScript>().searchNeighs();
				if(GameObject.Find(pipes[i].name+"b")!= null)GameObject.Find(pipes[i].name+"b").GetComponent<PipeScript>().searchNeighs();
				pipec++;
			}
		}


				Vector3 m_p;
				// While won or paused, only the continue region is live; it acts on press rather
				// than release and is ignored while paused.
				if (gamemode == 2) {
						if (win || isPaused) {
								if (Input.touchCount <= 1 && Input.GetMouseButton (0)) 
								{
										posi = Input.mousePosition;
										if (posi.x > 176 && posi.x < 424 && posi.y > 361 && posi.y < 414 && !isPaused) {
												akt_level++;
						
												// StartInit clears win, so the next step falls into
												// the play branch and the continue action fires
												// once.
												StartInit (akt_level);
							
							//hide continue btn
							GameObject.Find("ContBtn").transform.position = new Vector3(GameObject.Find("ContBtn").transform.position.x,GameObject.Find("ContBtn").transform.position.y,10);
										}
								}
						} else {
								// With one pointer held, the first frame of a drag records the
								// start points and later frames move the camera by the mouse
								// delta.
								if (Input.touchCount <= 1 && Input.GetMouseButton (0)) {
									if(!scrolling)
									{
										// Taken only at drag start, so getElmozdult measures from
										// where the press began.
										posi = Input.mousePosition;
										savedposi = mcamera.transform.position;
									}
										// The camera moves against the mouse at 64 pixels per
										// world unit, then each axis that leaves its bound is
										// restored alone, so a diagonal drag can slide along a
										// border.
										scrolling = true;
										//camera control

				
										m_p = mcamera.transform.position;
					
										//iteration
										mcamera.transform.position = new Vector3 (mcamera.transform.position.x - (Input.mousePosition.x - posi.x) / 64, mcamera.transform.position.y - (Input.mousePosition.y - posi.y) / 64, mcamera.transform.position.z);

										// x is kept between -7.801219 and -7.801219 + 0.625
										// (scrollwh - 13), and frozen when scrollwh is under 15;
										// scrollwh 20 allows x up to -3.426219.
										if (mcamera.transform.position.x > -7.801219f + (scrollwh - 13) * 0.625f || mcamera.transform.position.x < -7.801219f || scrollwh< 15) {
												mcamera.transform.position = new Vector3 (m_p.x, mcamera.transform.position.y, mcamera.transform.position.z);
										}

										// y may run down from 5.74457 by 0.625 (scrollww - 23),
										// and is frozen when scrollww is under 25.
										if (mcamera.transform.position.y > 5.74457 || mcamera.transform.position.y < 5.74457 - (scrollww - 23) * 0.625f || scrollww < 25) {
												mcamera.transform.position = new Vector3 (mcamera.transform.position.x, m_p.y, mcamera.transform.position.z);
										}
					
										// Updated every frame, so the next delta covers only the
										// next frame's motion.
										posi = Input.mousePosition;
								} else if (Input.touchCount <= 1 && !Input.GetMouseButton (0)) {
										scrolling = false;
										// StartInit centres the camera here while those
										// tutorials are up. Any scroll away from it hides their
										// overlay.
										if (mcamera.transform.position.x != -7.801219f || mcamera.transform.position.y != 5.74457f) {//block tutorial
												if (akt_level == 100)
														setTut(6, false);
												else if (akt_level == 13)
														setTut(3, false);
										}
								}
				
								// The win check runs only while playing and only once slowing has
								// been brought to zero elsewhere; win then blocks further checks
								// until the next StartInit.
								if (slowing <= 0) {
										slowing = 100;
										if (CheckEndGame ()) {
								if(akt_level == 1)setTut(2,false);
								else if(akt_level == 6)setTut(4,false);
								else if(akt_level == 9)setTut(5,false);
												win = true;
							//show continue btn
							GameObject.Find("ContBtn").transform.position = new Vector3(GameObject.Find("ContBtn").transform.position.x,GameObject.Find("ContBtn").transform.position.y,-0.2f);
											// tt is the same best time OnGUI shows: the record if
											// it beats the target, otherwise the target, so stars
											// are judged against whichever is lower.
											float tt=0.0f;
											if (PlayerPrefs.GetFloat ("m" + akt_level) > 0 && PlayerPrefs.GetFloat ("m" + akt_level) < defaultpts1 [akt_level])//if there is a minimum save in playerprefs and its not above the max point then it will be displayed
													tt = PlayerPrefs.GetFloat ("m" + akt_level);
											else
													tt = defaultpts1 [akt_level];
											//stars
											if ((int) gui_time <= tt) {
													// With tt at 30: 30 s or less gives 3, up to 33
													// gives 2, and over 33 gives 1.
													csillag = 3;
											} else if ((int) gui_time > tt && (int) gui_time <= tt + tt / 10) {
													csillag = 2;
											} else if ((int) gui_time > tt + tt / 10) {
													csillag = 1;
											}

											// The time is saved on a first finish (record 0) or
											// when it beats the record; a first finish also opens
											// the next level by writing 0 to its key.
											if(PlayerPrefs.GetFloat ("m" + akt_level)==0||(int)gui_time < (int)PlayerPrefs.GetFloat ("m" + akt_level)){
												if(PlayerPrefs.GetFloat ("m" + akt_level)==0 && akt_level <=100){	//are they good 
													PlayerPrefs.SetFloat("m" + (akt_level+1),0);
												}
												PlayerPrefs.SetFloat ("m" + akt_level, gui_time);
										}
										excellentSo.audio.Play();
								}
						}
					}
				}
			
				// Any camera movement since the press began cancels a pending pipe tap.
				if(getElmozdult())pipeBtn = false;		//block pipe click if he was scrolled

				if (gamemode == 2 && !win){
										// On press, records which control the press started on, in
										// the order back, reset, pause, pipe; the buttons require
										// click to be false, so later frames of the same press do
										// not latch them again.
										if (Input.touchCount <= 1 && Input.GetMouseButton (0)) {
												Camera tc = GameObject.FindWithTag("MainCamera").camera;
												Ray r = tc.ScreenPointToRay(Input.mousePosition);
												RaycastHit hit = new RaycastHit();
												posi = Input.mousePosition;
						
												if (posi.x > 12 && posi.x < 66 && posi.y > 985 && posi.y < 1012 && !isPaused && !click) {
														backBtn = true;
												} else if (posi.x > 372 && posi.x < 439 && posi.y > 968 && posi.y < 1012 && !isPaused && !win && !click) {
														resetBtn = true;
												} else if (posi.x > 545 && posi.x < 594 && posi.y > 968 && posi.y < 1012 && !isPaused && !win && !click) {
														pauseBtn = true;
												} else if (Physics.Raycast (r, out hit, 100) && hit.collider.name[hit.collider.name.Length-1] != 'b') {
														pipeBtn = true;
												}
												click = true;
										} else if (!Input.GetMouseButton (0) && click) {
												Camera tc = GameObject.FindWithTag("MainCamera").camera;
												Ray r = tc.ScreenPointToRay(Input.mousePosition);
												RaycastHit hit = new RaycastHit();
												click = false;
												posi = Input.mousePosition;
						
												// On release, a button acts only if the pointer is
												// still over the control the press latched; resume
												// and back-to-menu in the pause overlay need no
												// latch.
												if (posi.x > 12 && posi.x < 66 && posi.y > 985 && posi.y < 1012 && !isPaused && backBtn){
														backBtn = false;
														GameObject.Find ("MenuCube").GetComponent<MenuScript> ().ChangeGameMode (1,0);
												} else if (posi.x > 372 && posi.x < 439 && posi.y > 968 && posi.y < 1012 && !isPaused &&resetBtn) {
														resetBtn = false;
														StartInit (akt_level);
												} else if (posi.x > 545 && posi.x < 594 && posi.y > 968 && posi.y < 1012 && !isPaused && !win && pauseBtn) {
														pauseBtn = false;
														isPaused = true;
												} else if (isPaused && posi.x > 233 && posi.x < 365 && posi.y > 638 && posi.y < 675) {	//resume
														isPaused = false;
												} else if (isPaused && posi.x > 200 && posi.x < 400 && posi.y > 447 && posi.y < 480) {	//back to menu
														isPaused = false;
														GameObject.Find ("MenuCube").GetComponent<MenuScript> ().ChangeGameMode (1,0);
												} else if (!isPaused && Physics.Raycast (r, out hit, 100) && hit.collider.name[hit.collider.name.Length-1] != 'b' && pipeBtn && GameObject.Find (hit.collider.name) != null  && hit.collider.name[0] == 'p') {
														GameObject.Find (hit.collider.name).GetComponent<PipeScript>().csinaldHe();
												}
										}
				}else if(gamemode == 2 && win){
							// After a win only the back control works here, under the same latch
							// rule; continue is handled in the earlier block.
							if (Input.touchCount <= 1 && Input.GetMouseButton (0)) {
												posi = Input.mousePosition;
												if (posi.x > 12 && posi.x < 66 && posi.y > 985 && posi.y < 1012 && !isPaused && !click) {
														backBtn = true;
												}
												click = true;
									} else if (!Input.GetMouseButton (0) && click && posi.x > 12 && posi.x < 66 && posi.y > 985 && posi.y < 1012 && !isPaused && backBtn) {
														backBtn = false;
														// ContBtn is hidden by moving it to z 10 and shown
														// again at z -0.2.
														GameObject.Find("ContBtn").transform.position = new Vector3(GameObject.Find("ContBtn").transform.position.x,GameObject.Find("ContBtn").transform.position.y,10);
														GameObject.Find ("MenuCube").GetComponent<MenuScript> ().ChangeGameMode (1,0);
					} else if (!Input.GetMouseButton (0))	//a release anywhere else ends the press too
						click = false;
				}else if(gamemode == 1)
				 {
					// Level select acts on release: the 23..133 by 12..64 region returns to mode
					// 0, and any other hit on a numbered button that is not locked starts that
					// level.
					if(Input.touchCount <=1 && Input.GetMouseButton(0))
					{
						click = true;
					}else if(!Input.GetMouseButton(0) && click)
					{
						click = false;
						posi = Input.mousePosition;
						RaycastHit hit = new RaycastHit();
						if(posi.x> 23 && posi.x < 133 && posi.y > 12 && posi.y < 64)
						{
							GameObject.Find ("MenuCube").GetComponent<MenuScript> ().ChangeGameMode (0, 0);
						}
						// A numbered level button starts its level when that level is open.
						else if(Physics.Raycast (GameObject.FindWithTag("MainCamera").camera.ScreenPointToRay(posi), out hit, 100) && hit.collider.name[0] != 'p' && PlayerPrefs.GetFloat ("m" + hit.collider.name) != -1)
						{
							GameObject.Find ("MenuCube").GetComponent<MenuScript> ().ChangeGameMode (2, int.Parse(hit.collider.name));
						}
					}

				}
		}
	
	/// <summary>
	/// Entry point for a level. ResetGame runs first while the old pipes and counts are intact,
	/// then state is zeroed and the level is built; level 101 switches MenuScript to mode 4 instead
	/// of loading.
	/// </summary>
	public void StartInit (int calledLevel) {
				ResetGame ();
				akt_level = calledLevel;
				start_time = Time.time;
				gui_time = 0;
				pipecount = 0;
				pipebroc = 0;
				pipec = 0;
				pipes = new GameObject[1000];
				win = false;
				// The scroll bounds must be zero before LoadLevel, because it only ever raises
				// them.
				scrollww = 0;
				scrollwh = 0;
				world_height = 32;
				world_width = 34;
				// Levels above 0 start with the camera at the lowest x and highest y of the scroll
				// range.
				if (akt_level <= 100) {
						LoadLevel (akt_level);
						if (akt_level > 0)
								GameObject.FindWithTag ("MainCamera").transform.position = new Vector3 (-7.801219f, 5.74457f, -10);			//center camera
						else
								GameObject.FindWithTag ("MainCamera").transform.position = new Vector3 (30.52676f, 1.012993f, -10); //tutcam
				} else if (akt_level == 101) {
						GameObject.Find ("MenuCube").GetComponent<MenuScript> ().ChangeGameMode (4,0);
				}
		
		}
	
	/// <summary>
	/// Writes matrix and matrix_flo to the console, one line per column index 0 to 159 holding 105
	/// values, with values under 10 given a leading 0.
	/// </summary>
	public void print () {	//debug only
		Debug.Log ("*****************************************matrix**********************************************");
		string s = "";
		for (int w =0; w<160;w++) {
			s+=(w+":");
				for (int h = 0; h < 105;h++) {
				if(matrix[h,w]<10)
					s += (",0"+matrix[h,w]);
				else
					s += ("," + matrix[h,w]);
				}
			Debug.Log(s);
			s = "";
		}
			
		Debug.Log ("***************************************************************************************");
		Debug.Log ("*****************************************matrix_flo**********************************************");

		for (int w =0; w<160;w++) {
			s+=(w+":");
			for (int h = 0; h < 105;h++) {
				if(matrix_flo[h,w]<10)
					s += (",0"+matrix_flo[h,w]);
				else
					s += ("," + matrix_flo[h,w]);
			}
			Debug.Log(s);
			s = "";
		}
		Debug.Log ("***************************************************************************************");
	}
	
	/// <summary>
	/// Rebuilds the flow grid from each pipe's isOn and flowing state, and for pipes with an
	/// OwnBase, from that base into matrix_bro as well.
	/// </summary>
	public void routingFillUp()//zero out and fill up main matrix with the flows in pipes(this is the first step)
	{
		for (int w =0; w<160;w++) {
			for (int h = 0; h < 105;h++) {	
				matrix[h,w] = 0;
				matrix_bro[h,w] = 0;
				matrix_flo[h,w] = 0;
			}
		}
		
		// Pipe order matters: a lit arm overwrites any flag an earlier neighbour left there, and a
		// flag is written only into an empty or already flagged cell, so a flag survives only
		// where no lit neighbour arm meets it.
		for (int i =0;i<pipecount;i++) {
			if(pipes[i].GetComponent<PipeScript>().isOn){	//if it is on
				int hi = 3*pipes[i].GetComponent<PipeScript>().coordx;
				int wi = 3*pipes[i].GetComponent<PipeScript>().coordy;

				// v is 1 to 4 by ltype, and 0 for any other type.
				int v = 0;
				if(pipes[i].GetComponent<PipeScript>().ltype=="wPipe")v=1;	//this is for coloring the flow
				else if(pipes[i].GetComponent<PipeScript>().ltype=="tPipe")v=2;//this is for coloring the flow
				else if(pipes[i].GetComponent<PipeScript>().ltype=="oPipe")v=3;//this is for coloring the flow
				else if(pipes[i].GetComponent<PipeScript>().ltype=="xPipe")v=4;//this is for coloring the flow
				
				if(pipes[i].GetComponent<PipeScript>().ptype != 0|| pipes[i].GetComponent<PipeScript>().ptype != 6)
				{
					matrix[hi+1,wi+1]=v;		//filling middle
				}
				// flowing index 0 is the arm toward the lower second index, 1 toward the lower
				// first index, 2 toward the higher second index and 3 toward the higher first
				// index; each lit arm flags the cell just past it in the next block.
				if(pipes[i].GetComponent<PipeScript>().flowing[0]>-1)
				{
					matrix[hi+1,wi]=v;	//middle up
					// The flag goes to matrix_flo when that cell already carries a flag, and is
					// dropped when the cell holds a lit value.
					if(matrix[hi+1,wi-1] < 0)matrix_flo[hi+1,wi-1] = -1;else if(matrix[hi+1,wi-1] == 0)matrix[hi+1,wi-1] = -1;	//puting down flag for middle up if there is no other flow in
				}
				if(pipes[i].GetComponent<PipeScript>().flowing[1]>-1)
				{
					matrix[hi,wi+1]=v;	//middle left
					if(matrix[hi-1,wi+1] < 0)matrix_flo[hi-1,wi+1] = -2;else if(matrix[hi-1,wi+1] == 0)matrix[hi-1,wi+1] = -2;	//puting down flag for middle left if there is no other flow in
				}
				if(pipes[i].GetComponent<PipeScript>().flowing[2]>-1)
				{
					matrix[hi+1,wi+2]=v;	//middle down
					if(matrix[hi+1,wi+3] < 0)matrix_flo[hi+1,wi+3] = -3;else if(matrix[hi+1,wi+3] == 0)matrix[hi+1,wi+3] = -3;	//puting down flag for middle down if there is no other flow in
				}
				if(pipes[i].GetComponent<PipeScript>().flowing[3]>-1)
				{
					matrix[hi+2,wi+1]=v;	//middle right
					if(matrix[hi+3,wi+1] < 0)matrix_flo[hi+3,wi+1] = -4;else if(matrix[hi+3,wi+1] == 0)matrix[hi+3,wi+1] = -4;	//puting down flag for middle right if there is no other flow in
				}
			}
			// For a broken pipe's base, arms go into both layers: matrix_bro records them, and
			// matrix holds them where neighbours and flag checks read.
			GameObject Neigh = pipes[i].GetComponent<PipeScript>().OwnBase;
			if(Neigh != null && Neigh.GetComponent<PipeScript>().isOn){		//special broken pipe filling if the neighb is on
				int hi = 3*Neigh.GetComponent<PipeScript>().coordx ;
				int wi = 3*Neigh.GetComponent<PipeScript>().coordy ;
				int v = 0;
				if(Neigh.GetComponent<PipeScript>().ltype=="wPipe")v=1;		//same like above
				else if(Neigh.GetComponent<PipeScript>().ltype=="tPipe")v=2;	//same like above
				else if(Neigh.GetComponent<PipeScript>().ltype=="oPipe")v=3;	//same like above
				else if(Neigh.GetComponent<PipeScript>().ltype=="xPipe")v=4;	//same like above
				
				if(Neigh.GetComponent<PipeScript>().ptype != 0|| Neigh.GetComponent<PipeScript>().ptype != 6)
				{
					matrix_bro[hi+1,wi+1]=v;		//filling middle
				}
				if(Neigh.GetComponent<PipeScript>().flowing[0]>-1)
				{
					matrix_bro[hi+1,wi]=v;	//middle up
					matrix[hi+1,wi]=v;	//middle up
					if(matrix[hi+1,wi-1] < 0)matrix_flo[hi+1,wi-1] = -1;else if(matrix[hi+1,wi-1] == 0)matrix[hi+1,wi-1] = -1;	//putting down flag for middle up if there is no other flow in
				}
				if(Neigh.GetComponent<PipeScript>().flowing[1]>-1)
				{
					matrix_bro[hi,wi+1]=v;	//middle left
					matrix[hi,wi+1]=v;	//middle left
					if(matrix[hi-1,wi+1] < 0)matrix_flo[hi-1,wi+1] = -2;else if(matrix[hi-1,wi+1] == 0)matrix[hi-1,wi+1] = -2;	//putting down flag for middle leftif there is no other flow in
				}
				if(Neigh.GetComponent<PipeScript>().flowing[2]>-1)
				{
					matrix_bro[hi+1,wi+2]=v;	//middle down
					matrix[hi+1,wi+2]=v;	//middle down
					if(matrix[hi+1,wi+3] < 0)matrix_flo[hi+1,wi+3] = -3;else if(matrix[hi+1,wi+3] == 0)matrix[hi+1,wi+3] = -3;	//putting down flag for middle down if there is no other flow in
				}
				if(Neigh.GetComponent<PipeScript>().flowing[3]>-1)
				{
					matrix_bro[hi+2,wi+1]=v;	//middle right
					matrix[hi+2,wi+1]=v;	//middle right
					if(matrix[hi+3,wi+1] < 0)matrix_flo[hi+3,wi+1] = -4;else if(matrix[hi+3,wi+1] == 0)matrix[hi+3,wi+1] = -4;	//putting down flag for middle right if there is no other flow in
				}
			}
			
		}
	}
	
	/// <summary>
	/// Recomputes flow. With search false, every source is routed and the grid is then swept until
	/// no more joins occur; with search true, only pipe w is routed, with marker 1000. Results go
	/// back to PipeScript through mainType and changeState, and ret ends false if an open arm was
	/// reached.
	/// </summary>
	public void routing(bool search,int w)	//this is for recalculating and printing flows
	{
		ret = true;
		routingFillUp ();	//get know what's online
		int wi=0,hi=-1;
		// Finds the first lit cell, scanning the second index in the outer loop and the first in
		// the inner; the first index goes into wi and the second into hi, and both loop conditions
		// stop at the first hit.
		for (int w1 =0; w1<world_width*3 && hi == -1;w1++) {//first Bp
			for (int h1 = 0; h1 < world_height*3 && hi == -1;h1++) {
				if (matrix[h1,w1] > 0) {//get the pipe to start from			find a BP
					wi= h1;
					hi= w1;
				}
			}
		}
		
		if(!search)
		{
				// Every lit cell in that column whose pipe has ptype 0 starts a fill, marking its
				// connected cells with ten times its own value, so 1 becomes 10.
				for (int h1 = 0; h1 < world_height*3 ;h1++) {//second Bp
					if (matrix[h1,hi] > 0 && matrix[h1,hi] < 10&&pipes[matrix_types[h1,hi]].GetComponent<PipeScript>().ptype==0) {//if you find him then
						//if the pipe is on start flowing
						ret = runThrough(h1,hi,matrix[h1,hi],matrix[h1,hi]*10,false);
					}
				}
			}
		
		// Single routing from the centre of pipe w; marker 1000 lets the write-back below pick out
		// exactly the cells this fill reached.
		if(search)
			ret = runThrough(3* pipes[w].GetComponent<PipeScript>().coordx+1,3* pipes[w].GetComponent<PipeScript>().coordy+1,matrix[3* pipes[w].GetComponent<PipeScript>().coordx+1,3* pipes[w].GetComponent<PipeScript>().coordy+1],1000,false);	//if you need single routing
		
		bool g;
		// Each sweep looks for a cell still lit (1 to 9) beside a first-generation cell (10 to 99)
		// and fills from it with ten times that value, so a lit cell beside 20 becomes 200. Every
		// fill rewrites its start cell, so the loop ends once a sweep makes no call.
		if(!search)do{		//if you need full routing

		g = false;
		for (int hi1 =0;hi1 < 3*world_width;hi1++) {	//pipe iteration part for looking around for more flows
			for (int wi1 = 0; wi1 < 3* world_height;wi1++) {
				if(matrix_bro[wi1,hi1]==0)
				{
					if(matrix[wi1,hi1] < 10 && matrix[wi1,hi1] > 0)		//if it is an on pipes middle
					{
						if(matrix[wi1+1,hi1] > 9 && matrix[wi1+1,hi1] < 100){		//going to its neighbours
							runThrough(wi1,hi1,matrix[wi1,hi1],matrix[wi1+1,hi1]*10,false);		//if by the way check for changes
							g = true;
						}
						if(matrix[wi1-1,hi1] > 9 && matrix[wi1-1,hi1] < 100){		//going to its neighbours

							runThrough(wi1,hi1,matrix[wi1,hi1],matrix[wi1-1,hi1]*10,false);
							g = true;
						}
						if(matrix[wi1,hi1+1] > 9 && matrix[wi1,hi1+1] < 100){		//going to its neighbours
							runThrough(wi1,hi1,matrix[wi1,hi1],matrix[wi1,hi1+1]*10,false);
							g = true;
						}
						if(matrix[wi1,hi1-1] > 9 && matrix[wi1,hi1-1] < 100){		//going to its neighbours
							runThrough(wi1,hi1,matrix[wi1,hi1],matrix[wi1,hi1-1]*10,false);
							g = true;
						}
					}
					
				}else{		//dont care about it, this is the exact same as above but it also has some complexity in case when the pole end was overwritten by what ever it is
					if(matrix[wi1,hi1] < 10 && matrix[wi1,hi1] > 0)		//if it is an on pipes middle
					{
						// Where the broken layer also occupies the cell, only steps across a block
						// border are taken: wi1 % 3 == 2 allows the step to +1 and == 0 the step
						// to -1, and likewise for hi1.
						if(matrix[wi1+1,hi1] > 9 && matrix[wi1+1,hi1] < 100&&wi1%3==2){
							runThrough(wi1,hi1,matrix[wi1,hi1],matrix[wi1+1,hi1]*10,false);
							g = true;
						}
						if(matrix[wi1-1,hi1] > 9 && matrix[wi1-1,hi1] < 100&&wi1%3==0){
							runThrough(wi1,hi1,matrix[wi1,hi1],matrix[wi1-1,hi1]*10,false);
							g = true;
						}
						if(matrix[wi1,hi1+1] > 9 && matrix[wi1,hi1+1] < 100&&hi1%3==2){
							runThrough(wi1,hi1,matrix[wi1,hi1],matrix[wi1,hi1+1]*10,false);
							g = true;
						}
						if(matrix[wi1,hi1-1] > 9 && matrix[wi1,hi1-1] < 100&&hi1%3==0){
							runThrough(wi1,hi1,matrix[wi1,hi1],matrix[wi1,hi1-1]*10,false);
							g = true;
						}
					}
					
				}
			}
		}
		}while (g);//recursioin
		// Reads back each level cell's centre: 100, 200, 300 or 400 sets the pipe's mainType to
		// wPipe, tPipe, oPipe or xPipe.
		for (int w1 =0; w1<world_width;w1++) {		//coining then printing values into the pipes class
			for (int h1 = 0; h1 < world_height;h1++) {			//from the grid solution (main mattrix)
				
				// Pipes with ptype 0 are left as they are.
				if(pipes[matrix_types[1+3*h1,1+3*w1]].GetComponent<PipeScript>().ptype != 0){
				if(matrix[1+3*h1,1+3*w1]== 100){pipes[matrix_types[1+3*h1,1+3*w1]].GetComponent<PipeScript>().mainType = "wPipe";
							pipes[matrix_types[1+3*h1,1+3*w1]].GetComponent<PipeScript>().changeState (true,true,false,true);
					}else if(matrix[1+3*h1,1+3*w1] == 200){	pipes[matrix_types[1+3*h1,1+3*w1]].GetComponent<PipeScript>().mainType ="tPipe";
							pipes[matrix_types[1+3*h1,1+3*w1]].GetComponent<PipeScript>().changeState (true,true,false,true);}
					else if(matrix[1+3*h1,1+3*w1] == 300){	pipes[matrix_types[1+3*h1,1+3*w1]].GetComponent<PipeScript>().mainType = "oPipe";
							pipes[matrix_types[1+3*h1,1+3*w1]].GetComponent<PipeScript>().changeState (true,true,false,true);}
					else if(matrix[1+3*h1,1+3*w1] == 400){	pipes[matrix_types[1+3*h1,1+3*w1]].GetComponent<PipeScript>().mainType = "xPipe";
							pipes[matrix_types[1+3*h1,1+3*w1]].GetComponent<PipeScript>().changeState (true,true,false,true);	}
					
					
					// In full routing, a centre still at 1 to 9 was never joined, and its pipe
					// gets changeState(false, false, false, true).
					if(matrix[1+3*h1,1+3*w1] < 10 && matrix[1+3*h1,1+3*w1] > 0 &&!search)pipes[matrix_types[1+3*h1,1+3*w1]].GetComponent<PipeScript>().changeState (false,false,false,true);	//if it was not completed it turns off
					// The same write-back for the OwnBase layer, read from matrix_bro.
					if(matrix_bro[1+3*h1,1+3*w1] >= 100){
							GameObject BPipe = pipes[matrix_types[1+3*h1,1+3*w1]].GetComponent<PipeScript>().OwnBase;
							if(matrix_bro[1+3*h1,1+3*w1]== 100){BPipe.GetComponent<PipeScript>().mainType = "wPipe";BPipe.GetComponent<PipeScript>().changeState (true,true,false,true);}
							else if(matrix_bro[1+3*h1,1+3*w1] == 200){	BPipe.GetComponent<PipeScript>().mainType ="tPipe";BPipe.GetComponent<PipeScript>().changeState (true,true,false,true);}
							else if(matrix_bro[1+3*h1,1+3*w1] == 300){	BPipe.GetComponent<PipeScript>().mainType = "oPipe";BPipe.GetComponent<PipeScript>().changeState (true,true,false,true);}
							else if(matrix_bro[1+3*h1,1+3*w1] == 400){	BPipe.GetComponent<PipeScript>().mainType = "xPipe";BPipe.GetComponent<PipeScript>().changeState (true,true,false,true);}
						}
						
						if(matrix_bro[1+3*h1,1+3*w1] < 10 && matrix_bro[1+3*h1,1+3*w1] > 0 &&!search)pipes[matrix_types[1+3*h1,1+3*w1]].GetComponent<PipeScript>().OwnBase.GetComponent<PipeScript>().changeState (false,false,false,true);	//if it was not completed it turns off
					
				}
				// A single routing that met an open arm: reached pipes that are closed get
				// changeState(true, true, false, true).
				if(!ret && search) {//only works if AL ERROR or the world is smaller than the level size
					if(matrix[1+3*h1,1+3*w1] >= 1000 && pipes[matrix_types[1+3*h1,1+3*w1]].GetComponent<PipeScript>().closed )
								pipes[matrix_types[1+3*h1,1+3*w1]].GetComponent<PipeScript>().changeState (true,true,false,true);
					if(matrix_bro[1+3*h1,1+3*w1] >= 1000 && pipes[matrix_types[1+3*h1,1+3*w1]].GetComponent<PipeScript>().OwnBase.GetComponent<PipeScript>().closed )
								pipes[matrix_types[1+3*h1,1+3*w1]].GetComponent<PipeScript>().OwnBase.GetComponent<PipeScript>().changeState (true,true,false,true);
				}
				// A single routing with no open arm: reached pipes not yet closed get
				// changeState(true, true, true, true).
				if(ret && search) {
					if(matrix[1+3*h1,1+3*w1] >= 1000 && !pipes[matrix_types[1+3*h1,1+3*w1]].GetComponent<PipeScript>().closed )
						pipes[matrix_types[1+3*h1,1+3*w1]].GetComponent<PipeScript>().changeState (true,true,true,true);
					if(matrix_bro[1+3*h1,1+3*w1] >= 1000 && !pipes[matrix_types[1+3*h1,1+3*w1]].GetComponent<PipeScript>().OwnBase.GetComponent<PipeScript>().closed)
						pipes[matrix_types[1+3*h1,1+3*w1]].GetComponent<PipeScript>().OwnBase.GetComponent<PipeScript>().changeState (true,true,true,true);
					
					
				} else if(!ret){//only works if AL ERROR or the world is smaller than the level size
					if(search){
					if(matrix[1+3*h1,1+3*w1] >= 1000 && pipes[matrix_types[1+3*h1,1+3*w1]].GetComponent<PipeScript>().closed )
						pipes[matrix_types[1+3*h1,1+3*w1]].GetComponent<PipeScript>().changeState (true,true,false,true);
					if(matrix_bro[1+3*h1,1+3*w1] == 1000 && (!pipes[matrix_types[1+3*h1,1+3*w1]].GetComponent<PipeScript>().OwnBase.GetComponent<PipeScript>().closed && (pipes[matrix_types[1+3*h1,1+3*w1]].GetComponent<PipeScript>().OwnBase)!= null))
						pipes[matrix_types[1+3*h1,1+3*w1]].GetComponent<PipeScript>().OwnBase.GetComponent<PipeScript>().changeState (true,true,false,true);
					}
				}
				// A full routing that met an open arm: closed pipes below the 1000 marker get
				// changeState(true, true, false, true), and so do closed OwnBase pipes.
				if (!ret && !search) {	//if it's closed then print him
					if(matrix[1+3*h1,1+3*w1]< 1000 && pipes[matrix_types[1+3*h1,1+3*w1]].GetComponent<PipeScript>().closed)
						pipes[matrix_types[1+3*h1,1+3*w1]].GetComponent<PipeScript>().changeState (true,true,false,true);
					if((pipes[matrix_types[1+3*h1,1+3*w1]].GetComponent<PipeScript>().OwnBase) != null && matrix_bro[1+3*h1,1+3*w1]< 1000 && pipes[matrix_types[1+3*h1,1+3*w1]].GetComponent<PipeScript>().OwnBase.GetComponent<PipeScript>().closed)
						pipes[matrix_types[1+3*h1,1+3*w1]].GetComponent<PipeScript>().OwnBase.GetComponent<PipeScript>().changeState (true,true,false,true);
				
				}
			}
		}
	}
	
	/// <summary>
	/// Recursive fill from (positx, posity): a lit cell is rewritten to eq, and neighbours equal to
	/// k are visited. For k between 1 and 9, a rewritten cell no longer equals k, which ends the
	/// recursion. br selects the matrix_bro layer, and the shared ret is returned.
	/// </summary>
	private bool runThrough (int positx, int posity, int k, int eq, bool br) {
		bool br1 = br;
		bool go;
		int h = positx;
		int w = posity;
		
		// Broken layer: rewrite this matrix_bro cell if lit and follow matching matrix_bro
		// neighbours; go records whether any were found.
		if (br1) {	//if you are into a broken pipe
				go = false;
				
				if(matrix_bro[h,w] > 0 && matrix_bro[h,w] < 10)matrix_bro[h,w] = eq;		//you can only steal from "on" pipes
				if(matrix_bro[h+1,w] == k && matrix_bro[h+1,w] != 0){runThrough(h+1,w,k,eq,br1);	go = true;}	//checking every neighb if he has got an on or off pipe
				if(matrix_bro[h-1,w] == k && matrix_bro[h-1,w] != 0){runThrough(h-1,w,k,eq,br1);	go = true;}//checking every neighb if he has got an on or off pipe
				if(matrix_bro[h,w+1] == k && matrix_bro[h,w+1] != 0){runThrough(h,w+1,k,eq,br1);	go = true;}	//checking every neighb if he has got an on or off pipe
				if(matrix_bro[h,w-1] == k && matrix_bro[h,w-1] != 0){runThrough(h,w-1,k,eq,br1);	go = true;}//checking every neighb if he has got an on or off pipe
				// A dead end away from a block centre drops back to the main layer at the same
				// cell, which then steps only outward across the block border.
				if (!go) {//if no then is he middle?
												if((((h) % 3) != 1) || ((w) % 3) != 1)	//if so ignore 
												{	br1 = false;runThrough (h, w, k, eq,br1);//if not then continue checking if he is an on or an off pipe pipe
												}
								}
		}
		else if (!br1) {
				// Main layer at a non-centre cell the broken layer also uses: switch to broken
				// mode, spread through matrix_bro if it is still lit, and cross into the next
				// block only from an edge cell whose outer neighbour has no broken layer.
				if(((((h) % 3) != 1) || ((w) % 3) != 1) && matrix_bro[h,w] > 0)	//if he is a corner and you are not in special case of broken pipe and the neighber offers
				{
						br1 = true;
						if(matrix[h,w] > 0 && matrix[h,w] < 10)matrix[h,w] = eq;//and if the neighb is on then eq = k*10;
						if(matrix_bro[ h, w] < 10 && matrix_bro[h, w] > 0)
					 		runThrough (h, w, k, eq, br1);//if the neighb is a broken pipe too treat him as a broken pipe
					 	// h % 3 == 2 is the high edge of a block, so h + 1 lies in the
					 	// neighbouring block; % 3 == 0 is the low edge.
					 	if((h) % 3 == 2&&matrix_bro[h+ 1,w]==0)//checking every neighb if he has got an on or off pipe
						 if (matrix[h + 1, w] == k) {
								runThrough (h +1, w, k, eq,false);
								}	 
					 	if((h) % 3 == 0&&matrix_bro[h - 1,w]==0)//checking every neighb if he has got an on or off pipe
						 if (matrix[h - 1, w] == k) {
								runThrough (h - 1, w, k, eq,false);
								}	
					 	if((w) % 3 == 2&&matrix_bro[h,w + 1]==0)//checking every neighb if he has got an on or off pipe
						 if (matrix[h, w + 1] == k) {
								runThrough (h, w + 1, k, eq,false);
								}
					 	if((w) % 3 == 0&&matrix_bro[h,w - 1]==0)//checking every neighb if he has got an on or off pipe
						 if (matrix[h, w - 1] == k) {
								runThrough (h, w - 1, k, eq,false);
								}
						
				}else{					//if you are a normal pipe 
								
						// Ordinary cell: rewrite it and step to every matching neighbour; at a
						// block centre, a step is skipped where the broken layer occupies that
						// arm, which keeps the two layers apart.
						if(matrix[h,w] > 0 && matrix[h,w] < 10)matrix[h,w] = eq;//and if the neighb is on then eq = k*10;

		if(((h) % 3 != 1) || ((w) % 3 != 1) || matrix_bro[h + 1,w]==0)
			 if (matrix[h + 1, w] == k) {
			runThrough (h + 1, w, k, eq,br1);
			}
		if(((h) % 3 != 1) || ((w) % 3 != 1) || matrix_bro[h - 1,w]==0)
			 if (matrix[h - 1, w] == k) {
			runThrough (h - 1, w, k, eq,br1);
			}
		if(((h) % 3 != 1) || ((w) % 3 != 1) || matrix_bro[h,w + 1]==0)
			 if (matrix[h, w + 1] == k) {
			runThrough (h, w + 1, k, eq,br1);
			}
		if(((h) % 3 != 1) || ((w) % 3 != 1) || matrix_bro[h,w - 1]==0)
			 if (matrix[h, w - 1] == k) {
			runThrough (h, w - 1, k, eq,br1);
			}
				}

		}
		//flow warning for endgame check
		if (matrix_flo [h + 1, w] == -4 || matrix_flo [h - 1, w] == -2 || matrix_flo [h, w - 1] == -1 || matrix_flo [h, w + 1] == -3) {
			// A flag just beyond this cell, of the kind an arm pointing that way leaves, means the
			// arm leads to no lit neighbour, so the route counts as unfinished; both matrix and
			// matrix_flo are checked because the flag may sit in either.
			ret = false;
		} else if (matrix [h + 1, w] == -4 || matrix [h - 1, w] == -2 || matrix [h, w - 1] == -1 || matrix [h, w + 1] == -3) {
						ret = false;
				}
		// ret is static, so a false from any earlier step stays until routing resets it.
		return ret;
	}
	
	/// <summary>
	/// Only the leading pipes with ptype 0 or 6 are inspected; the first pipe of any other ptype
	/// ends both loops.
	/// </summary>
	public bool CheckEndGame()	//checks if the wave was spread to the end of the pipes with a few special parts
	{
		// Idle, unclosed ptype 6 pipes get a single routing first, so the closed states read below
		// reflect it.
		for (int i =0; i < pipecount; i++) {
			if(pipes[i].GetComponent<PipeScript>().ptype == 6 && pipes[i].GetComponent<PipeScript>().idle && !pipes[i].GetComponent<PipeScript>().closed) {
					routing(true,i);	//special case for traps, recalulate them
				 routed = true;
			}
			if(pipes[i].GetComponent<PipeScript>().ptype != 0 && pipes[i].GetComponent<PipeScript>().ptype != 6)break;	//if we are past the sources then break from the loop we reached the end of the source list
		}
		// The glow is cleared on every check, before the win test.
		resetPipesGlow();	//reset the glow of the pipes for the endgame
		for (int i =0; i < pipecount; i++) {
			if(pipes[i].GetComponent<PipeScript>().ptype != 0 && pipes[i].GetComponent<PipeScript>().ptype != 6)break;
			// Below level 100, every inspected pipe must be closed; from level 100 on, it must be
			// idle. In both cases getWaved must be 0, and any failure returns false at once.
			if((akt_level < 100 && !pipes[i].GetComponent<PipeScript>().closed)|| pipes[i].GetComponent<PipeScript>().getWaved() > 0)
			{
				return false;
			}else if(akt_level >= 100 && !pipes[i].GetComponent<PipeScript>().idle || 	pipes[i].GetComponent<PipeScript>().getWaved() > 0){
				return false;
			}
		}
		// Also reached when there are no pipes or the first pipe has another ptype.
		return true;
	}
	
	public void SetRouted(bool sr)	//a simple setter for the routed variable
	{
		routed = sr;
	}
	
	/// <summary>
	/// Re-applies each pipe's current isOn, idle and closed with false as the last changeState
	/// argument, and does the same for each OwnBase.
	/// </summary>
	public void resetPipesGlow()//reset the glow of the pipes for the endgame
	{
		for (int i =0; i < pipecount; i++) {
			pipes[i].GetComponent<PipeScript>().changeState (pipes[i].GetComponent<PipeScript>().isOn, pipes[i].GetComponent<PipeScript>().idle, pipes[i].GetComponent<PipeScript>().closed, false);
			if(pipes[i].GetComponent<PipeScript>().OwnBase!= null)
				pipes[i].GetComponent<PipeScript>().OwnBase.GetComponent<PipeScript>().changeState (pipes[i].GetComponent<PipeScript>().OwnBase.GetComponent<PipeScript>().isOn, pipes[i].GetComponent<PipeScript>().OwnBase.GetComponent<PipeScript>().idle, pipes[i].GetComponent<PipeScript>().OwnBase.GetComponent<PipeScript>().closed, false);
		}
	}
	
}

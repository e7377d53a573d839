using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One pipe piece on a map tile: its liquid, shape and turn, and the waves of flow that roll
/// through it from tile to tile. Directions of flowing: 0 up, 1 left, 2 down, 3 right; -1 is no
/// arm there.
/// </summary>
public class PipeScript : MonoBehaviour {
	public GameObject gamecube;
	public GameObject forgasSo;
	public GameObject readySo;
	public string ltype;
	public string mainType;
	public int ptype;
	public int coordx;
	public int coordy;
	public bool isOn;
	public bool idle;
	public bool closed;
	public int[] flowing = new int[4];
	public GameObject OwnBase;
	/// <summary>
	/// Arms of each shape at turn 0, one bit a direction (1 up, 2 left, 4 down, 8 right): source,
	/// straight, corner, T, cross, end, trap.
	/// </summary>
	static int[] shapes = {4, 5, 12, 14, 15, 1, 4};
	/// <summary>
	/// The pipes of the loaded map; the first pipe of a map starts the list again.
	/// </summary>
	static List<PipeScript> board = new List<PipeScript>();
	/// <summary>
	/// Counts the rolls: a tap starts a new one, and a pipe takes the flow once a roll.
	/// </summary>
	static int rolls;
	static float speed = 1;
	int turn;
	bool fix;
	int index;
	int roll = -1;
	/// <summary>
	/// The frame each running wave is at, out of the 25 frames of Levels.getWavetex.
	/// </summary>
	List<float> waves = new List<float>();

	void Start () {
		gamecube.GetComponent<GameScript>().setPipec(1);
	}

	/// <summary>
	/// Sources, traps and both pieces of a broken tile are fixed at turn 0, but the broken tile's
	/// "b" piece lies across; every other pipe starts at a random turn.
	/// </summary>
	public void setPipeDefaults(string kind, int type, int row, int col, int i){
		ltype = mainType = kind;
		ptype = type;
		coordy = row;
		coordx = col;
		index = i;
		bool b = name[name.Length-1] == 'b';
		fix = type == 0 || type == 6 || b || GameObject.Find(name+"b") != null;
		turn = b ? 1 : fix ? 0 : Random.Range(0,4);
		setArms();
		if(i==0)board.Clear();
		board.Add(this);
		changeState(type==0,false,false,false);
	}

	/// <summary>
	/// Each turn moves every arm of the shape a quarter clockwise.
	/// </summary>
	void setArms(){
		for(int d=0;d<4;d++){
			flowing[(d+3*turn)%4] = (shapes[ptype]>>d & 1) == 1 ? (d+3*turn)%4 : -1;
		}
	}

	public void searchNeighs(){
		OwnBase = GameObject.Find(name+"b");
		if(ptype==0)flow();
	}

	/// <summary>
	/// A tap: any piece that is not fixed turns a quarter clockwise, the pipes cut off from the
	/// sources go dark and a new roll starts from each source.
	/// </summary>
	public void csinaldHe(){
		if(fix)return;
		turn = (turn+1)%4;
		setArms();
		changeState(isOn,idle,closed,false);
		forgasSo.audio.Play();
		gamecube.GetComponent<GameScript>().routing(false,0);
		rolls++;
		foreach(PipeScript p in board){
			if(p.ptype==0){
				p.closed = false;
				p.flow();
			}
		}
	}

	/// <summary>
	/// Turns the pipe on and starts its wave in the current roll.
	/// </summary>
	void flow(){
		roll = rolls;
		changeState(true,false,closed,false);
		waves.Add(0);
	}

	void FixedUpdate(){
		if(waves.Count==0 || gamecube.GetComponent<GameScript>().getPause())return;
		for(int i=0;i<waves.Count;i++){
			waves[i] += speed;
		}
		if(waves[0] < 25)return;
		waves.RemoveAt(0);
		if(isOn){
			changeState(true,true,closed,false);
			for(int d=0;d<4;d++){
				if(flowing[d] > -1)pass(d);
			}
		}
		foreach(PipeScript p in board){
			if(p.waves.Count > 0)return;
		}
		// The roll has settled: what is cut off goes dark, then each source closes its network
		// when no arm of it is open.
		GameScript game = gamecube.GetComponent<GameScript>();
		game.routing(false,0);
		foreach(PipeScript p in board){
			if(p.ptype!=0)continue;
			game.routing(true,p.index);
			if(p.closed)readySo.audio.Play();
		}
		game.setSlowing(0);
	}

	/// <summary>
	/// Passes the flow into the neighbour tile in direction d when its pipe, or its "b" piece, has
	/// an arm facing back and has not had the flow in this roll.
	/// </summary>
	void pass(int d){
		GameObject n = GameObject.Find("p"+(coordy+(d==0?-1:d==2?1:0))+""+(coordx+(d==1?-1:d==3?1:0)));
		if(n==null)return;
		PipeScript p = n.GetComponent<PipeScript>();
		if(p.flowing[(d+2)%4] < 0 && p.OwnBase != null)p = p.OwnBase.GetComponent<PipeScript>();
		if(p.flowing[(d+2)%4] > -1 && p.roll != rolls)p.flow();
	}

	/// <summary>
	/// Sets the state and shows it: the idle texture while off, else the glow texture when glowing,
	/// else the flow one.
	/// </summary>
	public void changeState(bool on, bool id, bool cl, bool glow){
		isOn = on;
		idle = id;
		closed = cl;
		renderer.material.mainTexture = gamecube.GetComponent<Levels>().getWtex(ptype, !on ? 1 : glow ? 2 : 0, turn, mainType);
	}

	public int getWaved(){
		return waves.Count;
	}

	public void killWaves(){
		waves.Clear();
	}

	public void setFpsSpeed(int y){
		speed = y;
	}
}

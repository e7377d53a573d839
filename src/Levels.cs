/*
 * Stores every level's grid of cell codes and picks the pipe and wave textures used for drawing.
 * The levels field initializer calls readLevels whenever an instance is constructed, so the grid
 * exists before Start runs. The texture arrays are public fields filled from outside, and getWtex
 * maps a fluid tag, piece index, state and direction onto one of them. Start fills the static
 * wavetex array, which getWavetex reads and all instances share.
 */
using UnityEngine;

public class Levels : MonoBehaviour {
	
	/// <summary>
	/// Each construction re-reads and re-parses the whole text asset; cells with no line in it keep
	/// the default 0.0.
	/// </summary>
	public double[,,] levels = readLevels();
	public Texture2D[] waterFlow0;
	public Texture2D[] waterIdle0;
	public Texture2D[] waterGlow0;
	public Texture2D[] waterFlow1;
	public Texture2D[] waterIdle1;
	public Texture2D[] waterGlow1;
	public Texture2D[] waterFlow2;
	public Texture2D[] waterIdle2;
	public Texture2D[] waterGlow2;
	public Texture2D[] waterFlow3;
	public Texture2D[] waterDir3;
	public Texture2D[] waterIdle3;
	public Texture2D[] waterGlow3;
	public Texture2D[] waterDir4;
	public Texture2D[] waterFlow4;
	public Texture2D[] waterIdle4;
	public Texture2D[] waterGlow4;
	public Texture2D[] waterFlow5;
	public Texture2D[] waterIdle5;
	public Texture2D[] waterGlow5;
	public Texture2D[] waterFlow6;
	public Texture2D[] waterIdle6;
	public Texture2D[] waterGlow6;
	public Texture2D[] teintFlow0;
	public Texture2D[] teintIdle0;
	public Texture2D[] teintGlow0;
	public Texture2D[] teintFlow1;
	public Texture2D[] teintIdle1;
	public Texture2D[] teintGlow1;
	public Texture2D[] teintFlow2;
	public Texture2D[] teintIdle2;
	public Texture2D[] teintGlow2;
	public Texture2D[] teintFlow3;
	public Texture2D[] teintDir3;
	public Texture2D[] teintIdle3;
	public Texture2D[] teintGlow3;
	public Texture2D[] teintDir4;
	public Texture2D[] teintFlow4;
	public Texture2D[] teintIdle4;
	public Texture2D[] teintGlow4;
	public Texture2D[] teintFlow5;
	public Texture2D[] teintIdle5;
	public Texture2D[] teintGlow5;
	public Texture2D[] teintFlow6;
	public Texture2D[] teintIdle6;
	public Texture2D[] teintGlow6;
	public Texture2D[] oilFlow0;
	public Texture2D[] oilIdle0;
	public Texture2D[] oilGlow0;
	public Texture2D[] oilFlow1;
	public Texture2D[] oilIdle1;
	public Texture2D[] oilGlow1;
	public Texture2D[] oilFlow2;
	public Texture2D[] oilIdle2;
	public Texture2D[] oilGlow2;
	public Texture2D[] oilFlow3;
	public Texture2D[] oilDir3;
	public Texture2D[] oilIdle3;
	public Texture2D[] oilGlow3;
	public Texture2D[] oilDir4;
	public Texture2D[] oilFlow4;
	public Texture2D[] oilIdle4;
	public Texture2D[] oilGlow4;
	public Texture2D[] oilFlow5;
	public Texture2D[] oilIdle5;
	public Texture2D[] oilGlow5;
	public Texture2D[] oilFlow6;
	public Texture2D[] oilIdle6;
	public Texture2D[] oilGlow6;
	public Texture2D[] bioFlow0;
	public Texture2D[] bioIdle0;
	public Texture2D[] bioGlow0;
	public Texture2D[] bioFlow1;
	public Texture2D[] bioIdle1;
	public Texture2D[] bioGlow1;
	public Texture2D[] bioFlow2;
	public Texture2D[] bioIdle2;
	public Texture2D[] bioGlow2;
	public Texture2D[] bioFlow3;
	public Texture2D[] bioDir3;
	public Texture2D[] bioIdle3;
	public Texture2D[] bioGlow3;
	public Texture2D[] bioDir4;
	public Texture2D[] bioFlow4;
	public Texture2D[] bioIdle4;
	public Texture2D[] bioGlow4;
	public Texture2D[] bioFlow5;
	public Texture2D[] bioIdle5;
	public Texture2D[] bioGlow5;
	public Texture2D[] bioFlow6;
	public Texture2D[] bioIdle6;
	public Texture2D[] bioGlow6;
	/// <summary>
	/// Static, so one Start fills the 25 slots for every instance; until then each slot is null.
	/// </summary>
	static Texture2D[] wavetex = new Texture2D[25];
	bool loading;
	public Texture adad;
	
	/// <summary>
	/// Reads Resources/levels, a line for each cell that is not empty: level, row, column, code.
	/// It runs when a Levels is made, since LoadLevel reads the prefab's copy, whose Start never runs.
	/// </summary>
	static double[,,] readLevels(){
		// Bounds are 101 levels (0 to 100), 34 rows and 32 columns; a line whose index falls
		// outside them throws IndexOutOfRangeException.
		double[,,] l = new double[101,34,32];
		// If the asset is missing, the as cast yields null and .text throws. Splitting on '\n'
		// alone leaves a '\r' at the end of CRLF lines, which double.Parse accepts as trailing
		// white space.
		foreach(string line in (Resources.Load("levels") as TextAsset).text.Split('\n')){
			string[] c = line.Split(' ');
			// Lines without exactly four space-separated fields, such as blank ones or ones with
			// doubled spaces, are skipped, and a later line for the same cell overwrites an
			// earlier one. For example "3 10 5 2.5" stores 2.5 at [3,10,5]. The invariant culture
			// keeps '.' as the decimal mark under any device locale; a non-numeric index makes
			// int.Parse throw.
			if(c.Length == 4)l[int.Parse(c[0]),int.Parse(c[1]),int.Parse(c[2])] = double.Parse(c[3], System.Globalization.CultureInfo.InvariantCulture);
		}
		return l;
	}

	void Start () {
		// Loads WaterWave/waterwawe0 to waterwawe24; Resources.Load returns null for a missing
		// asset, so that slot stays null.
		for(int i=0;i<=24;i++){
			wavetex[i]=Resources.Load("WaterWave/waterwawe"+i) as Texture2D;
		}
	
		
	}
		
	/// <summary>
	/// s picks the fluid set ("wPipe" water, "tPipe" teint, "oPipe" oil, "xPipe" bio), i picks the
	/// piece 0 to 6, type picks Flow 0, Idle 1, Glow 2 or Dir 3, and d indexes the chosen array.
	/// For example getWtex(3, 3, 1, "oPipe") returns oilDir3[1]. An unknown s or i returns null,
	/// and a d outside the array throws.
	/// </summary>
	public Texture2D getWtex(int i, int type, int d, string s){ // i=type,  d=dir
		if(s=="wPipe"){
			if(i==0){
				if(type==0) return waterFlow0[d];
				else if(type==1) return waterIdle0[d];
				else if(type==2) return waterGlow0[d];
			}else if(i==1){
				if(type==0) return waterFlow1[d];
				else if(type==1) return waterIdle1[d];
				else if(type==2) return waterGlow1[d];
			}else if(i==2){
				if(type==0) return waterFlow2[d];
				else if(type==1) return waterIdle2[d];
				else if(type==2) return waterGlow2[d];
			}else if(i==3){
				// Pieces 3 and 4 are the only ones with a Dir array, so type 3 for any other piece
				// yields null.
				if(type==0) return waterFlow3[d];
				else if(type==1) return waterIdle3[d];
				else if(type==2) return waterGlow3[d];
				else if(type==3) return waterDir3[d];
			}else if(i==4){
				if(type==0) return waterFlow4[d];
				else if(type==1) return waterIdle4[d];
				else if(type==2) return waterGlow4[d];
				else if(type==3) return waterDir4[d];
			}else if(i==5){
				if(type==0) return waterFlow5[d];
				else if(type==1) return waterIdle5[d];
				else if(type==2) return waterGlow5[d];
			}else if(i==6){
				if(type==0) return waterFlow6[d];
				else if(type==1) return waterIdle6[d];
				else if(type==2) return waterGlow6[d];
			}else return null;
		}else if(s=="tPipe"){
			if(i==0){
				if(type==0) return teintFlow0[d];
				else if(type==1) return teintIdle0[d];
				else if(type==2) return teintGlow0[d];
			}else if(i==1){
				if(type==0) return teintFlow1[d];
				else if(type==1) return teintIdle1[d];
				else if(type==2) return teintGlow1[d];
			}else if(i==2){
				if(type==0) return teintFlow2[d];
				else if(type==1) return teintIdle2[d];
				else if(type==2) return teintGlow2[d];
			}else if(i==3){
				if(type==0) return teintFlow3[d];
				else if(type==1) return teintIdle3[d];
				else if(type==2) return teintGlow3[d];
				else if(type==3) return teintDir3[d];
			}else if(i==4){
				if(type==0) return teintFlow4[d];
				else if(type==1) return teintIdle4[d];
				else if(type==2) return teintGlow4[d];
				else if(type==3) return teintDir4[d];
			}else if(i==5){
				if(type==0) return teintFlow5[d];
				else if(type==1) return teintIdle5[d];
				else if(type==2) return teintGlow5[d];
			}else if(i==6){
				if(type==0) return teintFlow6[d];
				else if(type==1) return teintIdle6[d];
				else if(type==2) return teintGlow6[d];
			}else return null;
		}else if(s=="oPipe"){
			if(i==0){
				if(type==0) return oilFlow0[d];
				else if(type==1) return oilIdle0[d];
				else if(type==2) return oilGlow0[d];
			}else if(i==1){
				if(type==0) return oilFlow1[d];
				else if(type==1) return oilIdle1[d];
				else if(type==2) return oilGlow1[d];
			}else if(i==2){
				if(type==0) return oilFlow2[d];
				else if(type==1) return oilIdle2[d];
				else if(type==2) return oilGlow2[d];
			}else if(i==3){
				if(type==0) return oilFlow3[d];
				else if(type==1) return oilIdle3[d];
				else if(type==2) return oilGlow3[d];
				else if(type==3) return oilDir3[d];
			}else if(i==4){
				if(type==0) return oilFlow4[d];
				else if(type==1) return oilIdle4[d];
				else if(type==2) return oilGlow4[d];
				else if(type==3) return oilDir4[d];
			}else if(i==5){
				if(type==0) return oilFlow5[d];
				else if(type==1) return oilIdle5[d];
				else if(type==2) return oilGlow5[d];
			}else if(i==6){
				if(type==0) return oilFlow6[d];
				else if(type==1) return oilIdle6[d];
				else if(type==2) return oilGlow6[d];
			}else return null;
		}else if(s=="xPipe"){
			if(i==0){
				if(type==0) return bioFlow0[d];
				else if(type==1) return bioIdle0[d];
				else if(type==2) return bioGlow0[d];
			}else if(i==1){
				if(type==0) return bioFlow1[d];
				else if(type==1) return bioIdle1[d];
				else if(type==2) return bioGlow1[d];
			}else if(i==2){
				if(type==0) return bioFlow2[d];
				else if(type==1) return bioIdle2[d];
				else if(type==2) return bioGlow2[d];
			}else if(i==3){
				if(type==0) return bioFlow3[d];
				else if(type==1) return bioIdle3[d];
				else if(type==2) return bioGlow3[d];
				else if(type==3) return bioDir3[d];
			}else if(i==4){
				if(type==0) return bioFlow4[d];
				else if(type==1) return bioIdle4[d];
				else if(type==2) return bioGlow4[d];
				else if(type==3) return bioDir4[d];
			}else if(i==5){
				if(type==0) return bioFlow5[d];
				else if(type==1) return bioIdle5[d];
				else if(type==2) return bioGlow5[d];
			}else if(i==6){
				if(type==0) return bioFlow6[d];
				else if(type==1) return bioIdle6[d];
				else if(type==2) return bioGlow6[d];
			}else return null;
		}else return null;
		// Reached when s and i matched but type had no branch, such as type 3 for piece 0 or a
		// negative type.
		return null;
	}
	
	public Texture2D getWavetex(int type){
		// type must be 0 to 24, anything else throws IndexOutOfRangeException; the result is null
		// if no Start has run yet or that asset was missing.
		return wavetex[type];
	}
	
	void Update () {
	}
}

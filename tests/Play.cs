using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the start command does and drives it with its typed commands.</summary>
static class Play
{
	public const string PlayButton = "tap 220 985", LevelSelectButton = "tap 300 865";

	public static string Start(string prefsFile = null)
	{
		Scene.Build(prefsFile);
		Host.Step();
		return FrontEnd.Run("look");
	}

	public static string Do(params string[] commands)
	{
		string said = "";
		foreach (string command in commands) said += FrontEnd.Run(command);
		return said;
	}

	public static GameScript Game { get { return GameObject.Find("alfa").GetComponent<GameScript>(); } }

	public static PipeScript Pipe(int row, int col)
	{
		return GameObject.Find("p" + row + col).GetComponent<PipeScript>();
	}

	/// <summary>Starts a level as a tap on its open button does, and lets its pipes report in.</summary>
	public static void Level(int level)
	{
		GameObject.Find("MenuCube").GetComponent<MenuScript>().ChangeGameMode(2, level);
		Do("wait 2");
	}

	/// <summary>
	/// Taps each turning pipe of the level until its arms face just the tiles beside it that hold
	/// pipes, leaving out the given tiles (row * 100 + column).
	/// </summary>
	public static void Solve(int level, params int[] skip)
	{
		double[,,] cells = GameObject.Find("alfa").GetComponent<Levels>().levels;
		for (int row = 0; row < 34; row++)
			for (int col = 0; col < 32; col++)
			{
				if (cells[level, row, col] < 100 || Array.IndexOf(skip, row * 100 + col) >= 0) continue;
				PipeScript pipe = Pipe(row, col);
				for (int taps = 0; taps < 4 && !Faces(cells, level, row, col, pipe); taps++) pipe.csinaldHe();
			}
	}

	static bool Faces(double[,,] cells, int level, int row, int col, PipeScript pipe)
	{
		int[] rows = { -1, 0, 1, 0 }, cols = { 0, -1, 0, 1 };
		for (int d = 0; d < 4; d++)
		{
			int r = row + rows[d], c = col + cols[d];
			bool piped = r >= 0 && c >= 0 && r < 34 && c < 32 && cells[level, r, c] >= 100;
			if (piped != pipe.flowing[d] > -1) return false;
		}
		return true;
	}

	/// <summary>Steps until the level is won, at most the given number of steps.</summary>
	public static bool Won(int steps = 3000)
	{
		for (int i = 0; i < steps && !Game.GetWin(); i++) Host.Step();
		return Game.GetWin();
	}

	/// <summary>Steps until no wave runs on the board, then lets the win check run.</summary>
	public static void Settle()
	{
		for (int i = 0; i < 3000 && Host.objects.Exists(item => item.GetComponent<PipeScript>()?.getWaved() > 0); i++) Host.Step();
		Do("wait 2");
	}

	/// <summary>Taps the pipe until it has no arm in direction d (0 up, 1 left, 2 down, 3 right).</summary>
	public static void TurnAway(int row, int col, int d)
	{
		while (Pipe(row, col).flowing[d] > -1) Pipe(row, col).csinaldHe();
	}

	public static string Texture(string name)
	{
		return GameObject.Find(name).renderer.material.mainTexture.name;
	}
}

// The host's part, as the game's scene file would hold it: the objects, their names, positions
// and references that the scripts look up, and the prefabs that they copy.
using System.Reflection;
using UnityEngine;

public static class Scene
{
	/// <summary>Builds the scene in an empty engine; prefs live in the named file, if any.</summary>
	public static void Build(string prefsFile)
	{
		Host.Reset(prefsFile);
		GameObject camera = Place(new GameObject("Main Camera"), -29.41676f, 0, -10);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		GameObject music = Sound("PiperollMusic", true);
		GameObject turning = Sound("forgasSo", false), small = Sound("SmallSound", true), large = Sound("LargeSound", true);
		GameObject ready = Sound("readySo", false), excellent = Sound("excellentSo", false);

		GameObject gameCube = Host.Prefab("GameCube");
		GameScript game = gameCube.AddComponent<GameScript>();
		Levels levels = gameCube.AddComponent<Levels>();
		foreach (FieldInfo field in typeof(Levels).GetFields())
			if (field.FieldType == typeof(Texture2D[]))
				field.SetValue(levels, new Texture2D[] { Art(field.Name + "[0]"), Art(field.Name + "[1]"), Art(field.Name + "[2]"), Art(field.Name + "[3]") });
		levels.adad = Art("adad");

		GameObject pipe = Host.Prefab("Pipe");
		pipe.transform.localScale = new Vector3(0.625f, 0.625f, 1);
		pipe.AddComponent<Renderer>();
		pipe.AddComponent<Collider>();
		PipeScript pipeScript = pipe.AddComponent<PipeScript>();
		pipeScript.gamecube = gameCube;
		pipeScript.forgasSo = turning;
		pipeScript.readySo = ready;

		GameObject felho = Place(Host.Prefab("Felho"), -13.716921f, 11.5f, 0.5f);
		felho.AddComponent<Renderer>();
		felho.AddComponent<Clouds>().gamecube = gameCube;

		game.Pipe = pipe;
		game.Felho = felho;
		game.House6464 = House("House6464");
		game.House64128 = House("House64128");
		game.House12832 = House("House12832");
		game.House12864 = House("House12864");
		game.House128128 = House("House128128");
		game.House128256 = House("House128256");
		game.House25664 = House("House25664");
		game.House256128 = House("House256128");
		game.House256256 = House("House256256");
		game.House256512 = House("House256512");
		game.House128512 = House("House128512");
		game.Marker = Host.Prefab("Marker");
		game.smallSound = small;
		game.bigSound = large;
		game.excellentSo = excellent;
		game.guiStyle = new GUIStyle();
		game.yourText = new GUIStyle();

		// The game screen's scenery and tutorial overlays.
		for (int i = 1; i <= 6; i++) Show("Tut" + i, -7.801219f, 5.74457f, -0.5f).renderer.enabled = false;
		Show("Grass1", -10.14f, -1.5f, 1);
		Show("Grass2", -5.46f, -1.5f, 1);
		for (int i = 1; i <= 3; i++)
		{
			Show("Woods" + i, -12.5f + 3.125f * i, 1, 1.5f);
			Show("Building" + i, -12.5f + 3.125f * i, 1, 1.5f);
		}
		Place(new GameObject("ContBtn"), -7.801219f, 3.84f, 10);

		// The menu covers the view; its buttons lie in front of it, each where the screen it opens
		// has no button (the top rows of a level hold no pipe).
		GameObject menu = Place(new GameObject("MenuCube"), -29.41676f, 0, 0);
		menu.transform.localScale = new Vector3(9.375f, 16, 1);
		menu.AddComponent<Renderer>();
		menu.AddComponent<Collider>();
		MenuScript menuScript = menu.AddComponent<MenuScript>();
		menuScript.gamecube = gameCube;
		menuScript.PlayBtn = Button("PlayBtn", 220, 985, 240, 60);
		Button("LevelSelectBtn", 300, 865, 240, 40);
		Button("CreditsBtn", 300, 700, 240, 60);
		Button("CreditsBackBtn", 300, 300, 240, 60);
		menuScript.forgasSo = turning;
		menuScript.SmallSound = small;
		menuScript.LargeSound = large;
		menuScript.readySo = ready;
		menuScript.excellentSo = excellent;
		menuScript.adad = Art("adad");
	}

	static GameObject Place(GameObject item, float x, float y, float z)
	{
		item.transform.position = new Vector3(x, y, z);
		return item;
	}

	static Texture2D Art(string name)
	{
		return Resources.Load(name) as Texture2D;
	}

	static GameObject Sound(string name, bool loop)
	{
		GameObject item = new GameObject(name);
		item.AddComponent<AudioSource>().loop = loop;
		return item;
	}

	static GameObject Show(string name, float x, float y, float z)
	{
		GameObject item = Place(new GameObject(name), x, y, z);
		item.AddComponent<Renderer>().material.mainTexture = Art(name.ToLower());
		return item;
	}

	/// <summary>A houses' prefab stands at the map's left edge, on the skyline above the pipes.</summary>
	static GameObject House(string name)
	{
		GameObject house = Place(Host.Prefab(name), -12.49696f, 12.36086f, 0.5f);
		house.AddComponent<Renderer>();
		return house;
	}

	/// <summary>A button's collider at a spot and size on the menu screen, in pixels.</summary>
	static GameObject Button(string name, float x, float y, float width, float height)
	{
		GameObject button = Place(new GameObject(name), -29.41676f + (x - 300) / 64, (y - 512) / 64, -1);
		button.transform.localScale = new Vector3(width / 64, height / 64, 1);
		button.AddComponent<Collider>();
		return button;
	}
}

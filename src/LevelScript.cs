/*
 * A component exposing a single assignable Pipes GameObject reference, nothing else.
 */
using UnityEngine;

public class LevelScript : MonoBehaviour {
	public GameObject Pipes;
}

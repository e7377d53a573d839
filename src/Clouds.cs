using UnityEngine;

public class Clouds : MonoBehaviour {
  //Toma aleatoria de dat velocidad de nubes
  public int speed;
  public int xeltol;
  public float yeltol;
  public int ctype;
  public GameObject gamecube;
  void Start () {
    // Int Random.Range excludes the max, so speed is 1 to 3 and ctype picks cloud1 to cloud3;
    // xeltol is 1 to 9.
    speed = Random.Range(1,4);
    xeltol = Random.Range(1,10);
    yeltol = Random.Range(-1.0f,4.0f);
    ctype = Random.Range(1,4);
    Texture2D t = Resources.Load("cloud"+ctype) as Texture2D;
    renderer.material.mainTexture = t;
    transform.position = new Vector3(transform.position.x + xeltol, transform.position.y + yeltol/2, transform.position.z);

  }
	
  /// <summary>
  /// Updates the cloud object.
  /// </summary>
  void FixedUpdate () 
  {
    if(!gamecube.GetComponent<GameScript>().getPause())
    {
      // Runs every fixed step, so drift is per physics tick: speed 3 moves 0.015 units per step.
      transform.position = new Vector3(transform.position.x+(speed*0.005f),transform.position.y,transform.position.z);
      //Cuando la nube llega al final se teletrasporta otra vez al inicio
      if(transform.position.x > 11)
      {
        // Wrapping to a fixed x keeps the cloud's height and depth but drops its random start
        // offset.
        transform.position = new Vector3(-13.716921f,transform.position.y, 
                                         transform.position.z);
      }
    }
    
  }
}

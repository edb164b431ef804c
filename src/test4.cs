/*
 * Finds the object named "Hero" at start and shows the text only in debug mode. It writes Hero's
 * height into the text every frame.
 */
using UnityEngine.UI;
using UnityEngine;

//~TQ4
public class test4 : MonoBehaviour
{
	//krwT
	public GameObject hero;
	
	//$r/C
	public Text txt_w;
	
	//CcO$
	public bool debug;
	
	void Start ()
	{
		hero = GameObject.Find ("Hero");
		
		if (debug)
		{
			txt_w.gameObject.SetActive(true);
		}
		else
		{
			txt_w.gameObject.SetActive(false);
		}
	}
	
	void Update ()
	{
		txt_w.text = hero.transform.position.y.ToString();
	}
}

using UnityEngine;

public class comp_control : MonoBehaviour {

	public GameObject Hero;
	public GameObject Cursor;

	public float sensitivity=4;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		if(Input.GetKeyDown("w"))
		{													//управление ходьбой						
			Hero.GetComponent<front_back_move>().click_up();		//когда кнопка нажата
		}															
		if(Input.GetKeyUp("w"))										//когда кнопка отжата
		{
			Hero.GetComponent<front_back_move>().click_down();
		}


		if(Input.GetKeyDown("s"))
		{
			Hero.GetComponent<front_back_move>().click_back_up();
		}
		if(Input.GetKeyUp("s"))
		{
			Hero.GetComponent<front_back_move>().click_back_down();
		}


		if(Input.GetMouseButtonDown(0))
		{																	//управление стрельбой
			Hero.GetComponentInChildren<New_Shot>().FireButtonOn();			//когда кнопка нажата
		}																	
		if(Input.GetMouseButtonUp(0))										//когда кнопка отжата
		{																	
			Hero.GetComponentInChildren<New_Shot>().FireButtonOff();
		}

		Ray r=Camera.main.ScreenPointToRay(Input.mousePosition);		//выпуск луча, вылетает из камеры, в сторону зарание выставленную

		Quaternion targetRot = Quaternion.LookRotation((r.origin+r.direction*300)-Cursor.transform.position); //нацеливание курсора на луч
		Cursor.transform.rotation = Quaternion.Lerp(Cursor.transform.rotation, targetRot, sensitivity* Time.deltaTime);// на прицел
	}
}

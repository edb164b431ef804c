using UnityEngine;
using UnityEngine.UI;

// скрипт, показывающий обучающую подсказку при загрузке уровня.
// Пока подсказка видна, курсор и прицел отключены; после касания экрана или нажатия клавиши игра продолжается.
public class TipScript : MonoBehaviour {
	public GameObject tip;				// таблица, описывающая игру
	public Image LoadBar;				// загрузочные станица
	public float pause_on_start;		// пауза для отрисовки кнопок
	public GameObject cursor_;			// декорация, фоновый рисунок центрирования джойстика
	public GameObject Loading_panel;	// загрузочное окно
	CursorMove CM;						// кругленький курсор, тот самый, который прицел
	public GameObject AIM_;				// тот самый курсор, который, как бы, прицел.
	private bool gyro_=false;			// наличие гироскопа
	public GameObject tip_wrong;
	public GameObject tip_norm;
	public GameObject tip_good;
	public bool debug_on;				// дебаг флажок для тестов
	public Text debug_txt;				// дебаг текст для отладки
	public GameObject mini_map;

	private bool pause=true;			// пауза на старте
	private float pause_for_load=1;		// пауза на загрузку

	void Start () {
		pause_on_start=0;

		Input.gyro.enabled = true;
		mini_map.GetComponent<KGFMapSystem> ().SetMinimapSize (.01f);

		if (Input.gyro.enabled == false) {
			gyro_=false;
		}
		Debug.Log("Выставленна секундная пауза");
		GameObject CursorParentObject = GameObject.Find("Cursor");
		AIM_.GetComponent<Keep_distance>().enabled=false;
		CM=CursorParentObject.GetComponent<CursorMove>();
		Debug.Log(MApplication.CurrentLevel);
		tip.gameObject.SetActive(true);
		CM.enabled=false;
		Debug.Log("Только что все замедлилось, здорово, правда?");
		if (debug_on==true) {
			debug_txt.gameObject.SetActive(true); 
		} else{
			debug_txt.gameObject.SetActive(false); 
		}
	}
	
	void Update () {
		tip_wrong.gameObject.SetActive(false);
		tip_norm.gameObject.SetActive(false);
		tip_good.gameObject.SetActive(false);

		pause_on_start = pause_on_start + Time.deltaTime;

		pause_on_start += 0.01f;
		
		if ((Input.touchCount > 0)&&(pause_on_start>0.6f)){
			tip.gameObject.SetActive(false);
			CM.enabled=true;
			CM.Start();
			AIM_.GetComponent<Keep_distance>().enabled=true;
			GameplayUtils.ResumeGame ();
			tip_wrong.gameObject.SetActive(false);
			tip_norm.gameObject.SetActive(false);
			tip_good.gameObject.SetActive(false);

			mini_map.GetComponent<KGFMapSystem> ().SetMinimapSize (.3f);

			Destroy(this);
		}
		
		
		if ((Input.anyKey)&&(pause_on_start>0.6f)){
			tip.SetActive(false);
			CM=cursor_.GetComponent<CursorMove>();
			CM.enabled=true;
			CM.Start();
			AIM_.GetComponent<Keep_distance>().enabled=true;
			GameplayUtils.ResumeGame ();
			tip_wrong.gameObject.SetActive(false);
			tip_norm.gameObject.SetActive(false);
			tip_good.gameObject.SetActive(false);

			mini_map.GetComponent<KGFMapSystem> ().SetMinimapSize (.3f);
			Destroy(this);
		}
		
		
	}
	
	void FixedUpdate(){
		pause_on_start += 0.01f;
	}
}

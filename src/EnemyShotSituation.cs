using UnityEngine;

public class EnemyShotSituation : MonoBehaviour {

	public float distanse;
	public float max_distanse;
	private RaycastHit r_hit;
	private Ray r;
	
	// Use this for initialization
	void Start () {
		distanse = Vector3.Distance (transform.position, GameObject.Find ("Hero").transform.position);
	}
	
	// Update is called once per frame
	void Update () {
		distanse = Vector3.Distance (transform.position, GameObject.Find ("Hero").transform.position);
		
		Vector3 Br = GameObject.Find("Hero").gameObject.transform.position - this.gameObject.transform.position;
		r.origin = transform.position;
		r.direction = transform.forward;
		// Inverting the two bits gives a mask of every layer except 11 and 12.
		int mask_shot_area_layer = 1 << 12;//БИТОВАЯ МАСКА вытаскивает единицу не слоем 12, т.е ShotArea.
		int mask_not_for_enemy_layer = 1 << 11;//БИТОВАЯ МАСКА вытаскивает единицу не слоем 11, т.е NotForEnemy.
		int mask = mask_shot_area_layer | mask_not_for_enemy_layer;//ВСЯ МАСКА ОРАЗУЕТ ТАКУЮ МАСКУ слои легко менять местами.Чтобы вытащить только единицу надо ее перевернуть. 
		mask = ~mask;
		
		// The ray follows the shooter's forward axis only as far as the hero. Firing needs the
		// first hit to be named ShotArea and the hero within max_distanse. Any other hit, or none,
		// clears fireFlag on the EnemyShot that must sit on this object.
		if (Physics.Raycast(r, out r_hit, Br.magnitude, mask)) {
			if (r_hit.collider.name == "ShotArea" && Br.magnitude <= max_distanse) {
				GetComponent<EnemyShot>().fireFlag = 1;
			} else {
				GetComponent<EnemyShot>().fireFlag = 0;
			}
		}else {
			GetComponent<EnemyShot>().fireFlag = 0;
		}
	}
}

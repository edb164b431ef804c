/*
 * Decides each frame whether the turret should fire. It casts a ray along the turret's forward
 * axis, only as far as the hero, and enables firing when the first thing hit is named ShotArea and
 * the hero is within 1500 units. The result goes into fireFlag on whichever of EnemyShotTurret and
 * EnemyShotGoodTurret are attached. distanse is recomputed every frame.
 */
using UnityEngine;

public class EnemyShotSituationTurret : MonoBehaviour {

	public float distanse;
	private RaycastHit r_hit;
	private Ray r;
	
	// Use this for initialization
	void Start () {
		distanse = Vector3.Distance (transform.position, GameObject.Find ("Hero").transform.position);
	}
	
	// Update is called once per frame
	void Update () {
		distanse = Vector3.Distance (transform.position, GameObject.Find ("Hero").transform.position);
		
		Vector3 Br = GameObject.Find ("Hero").gameObject.transform.position - this.gameObject.transform.position;
		r.origin = transform.position;
		r.direction = transform.forward;
		Debug.DrawRay (r.origin, r.direction*1000, Color.red, 2f);
		
		// Limiting the ray to the hero's distance means objects beyond the hero never count. A
		// miss falls to the else branch and disables firing.
		if (Physics.Raycast(r, out r_hit, Br.magnitude)) {
			if (r_hit.collider.name == "ShotArea" && Br.magnitude <= 1500) {
				// Each component is checked before use, so a turret with only one of the two
				// shooter scripts still works.
				if (GetComponent<EnemyShotTurret>()) {
					GetComponent<EnemyShotTurret>().fireFlag = 1;
				}
				if (GetComponent<EnemyShotGoodTurret>()) {
					GetComponent<EnemyShotGoodTurret>().fireFlag = 1;
				}
			} else {
				if (GetComponent<EnemyShotTurret>()) {
					GetComponent<EnemyShotTurret>().fireFlag = 0;
				}
				if (GetComponent<EnemyShotGoodTurret>()) {
					GetComponent<EnemyShotGoodTurret>().fireFlag = 0;
				}
			}
		}else {
			if (GetComponent<EnemyShotGoodTurret>()) {
				GetComponent<EnemyShotGoodTurret>().fireFlag = 0;
			}
			if (GetComponent<EnemyShotTurret>()) {
				GetComponent<EnemyShotTurret>().fireFlag = 0;
			}
		}
	}
}

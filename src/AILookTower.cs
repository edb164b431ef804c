using UnityEngine;

public class AILookTower : MonoBehaviour {
	
	private int indexWeapon;
	private GameObject target;
	private float timeAIattack;
	//цель поворота башни
	
	public float distanceToAttack; //расстояние, с которого башня "просыпается" и начинает следить за врагом
	public string[] TargetTag= {"Enemy"};
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// A destroyed target also tests false, so the tower looks for a new one.
		if(target){ //если башня уже проснулась
			//смотрим на врага, но без оглядки на вертикаль
			Quaternion rotateAngle = Quaternion.LookRotation(target.transform.position - transform.position);
			rotateAngle.x = 0;
			rotateAngle.z=0;
			transform.rotation = Quaternion.Lerp(transform.rotation,rotateAngle,Time.deltaTime*20);
			
			//если враг долго не подходит, башня "засыпает"
			if(Time.time>timeAIattack+3) target = null;
		}
		else{
			//если же тут тишь да гладь, валять дурака
			for(int i=0;i<TargetTag.Length;i++)
			{
				if(GameObject.FindGameObjectsWithTag(TargetTag[i]).Length>0){
					GameObject[] listEnemy = GameObject.FindGameObjectsWithTag(TargetTag[i]);
					// Starting at distanceToAttack skips enemies beyond that range, and the
					// closest one left wins.
					float distance = distanceToAttack;
					for(int j =0;j<listEnemy.Length;j++){
						float distanceToEnemy = Vector3.Distance(listEnemy[j].transform.position, transform.position);
						if(distance > distanceToEnemy){
							distance = distanceToEnemy;
							target = listEnemy[j];
							timeAIattack = Time.time; 
						}
						else if (gameObject.name == "TopMovingPart") transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y,transform.eulerAngles.z+3);
					}
				}
			}
		}
	}
}

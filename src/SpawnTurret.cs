using UnityEngine;


// скрипт, отвечающий за создание турелей-монстров на сцене, используется в активных уровнях игры.

public class SpawnTurret : MonoBehaviour {
	public GameObject SpawnPoints_; // создаю поинты, для последующей генерации по ним объектов
	public GameObject SimpleTurret; // обычная турель
	public GameObject GoodTurret;	// хорошо видимая
	private Vector3[] spawnPoints;	// список-вектор поинтов.
	private int TurretCount_thislvl;// количество турелей на уровне. В функции Start берется массив поинтов, координат.
	// Далее происходит выбор рандомной ноды, в которой происходит Instantiate обекта.
	// Затем я создаю новый массив, в котором все тоже самое, но без того элемента, в котором только что происходила генерация объекта.
	// Поэтому на каждой итерации количество поинтов уменьшается на 1.
	
	void Start () {
		int point_count=SpawnPoints_.transform.childCount;
		spawnPoints = new Vector3[point_count];
		for (int i = 0; i < point_count; i++)
		{
			spawnPoints[i] = SpawnPoints_.transform.GetChild(i).transform.position + new Vector3(0,340,0);
		}
		TurretCount_thislvl=2+(((MApplication.CurrentLevel-1)%4)+1);
		for(int k=0;k<TurretCount_thislvl;k++){
			int noda_number=Random.Range(0,spawnPoints.Length);
			GameObject current_drone = (GameObject)Instantiate(SimpleTurret, spawnPoints[noda_number], new Quaternion(0,0,0,0) );
			Vector3[] new_spawnpoints=new Vector3[spawnPoints.Length-1];
			int new_index=0;
			for(int m=0;m<spawnPoints.Length;m++){
				if (m!=noda_number){
					new_spawnpoints[new_index]=spawnPoints[m];
					new_index++;
				}
			}
			spawnPoints=new_spawnpoints;
			if(current_drone.GetComponent<GoDown>()==null){
				current_drone.AddComponent<GoDown>();
			}
		}
	}
	
	void Update () {
	}
}

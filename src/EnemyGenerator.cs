/*
 * Spawns count copies of Enemy1 once at startup, each at a random point inside a box set by the
 * three ranges, and turns each one to face the object named Hero.
 */
using UnityEngine;

public class EnemyGenerator : MonoBehaviour {


	private float rand_x; 
	private float rand_y;
	private float rand_z;
	public GameObject Enemy1;

	public int count;


	public int x_range;
	public int y_range;
	public int z_range;

	void Start () {
			for (int i=0; i<count; i++) {
				// Both bounds are ints, so the integer overload excludes the upper bound; for
				// example, x_range 10 gives whole x values from -10 to 9.
				rand_x = Random.Range(-x_range,x_range);
				rand_y = Random.Range(0,y_range);
				rand_z = Random.Range(0,z_range*1.5f);


				GameObject newEnemyGO = Instantiate(Enemy1, new Vector3(rand_x,rand_y,rand_z), new Quaternion(0,0,0,0)) as GameObject;
				newEnemyGO.transform.LookAt (GameObject.Find("Hero").transform);
				}
	}

	void Update () {
	
	}
}

/*
 * Turns a turret's Body and Guns about the vertical axis toward the Hero found at start. Each
 * frame it takes the hero's position at height zero and measures the signed angle between the
 * direction to Aim and the direction to that point. When within 9000 units, it sets both parts to
 * the turret's own rotation plus that angle about y.
 */
using UnityEngine;

public class TurretMove : MonoBehaviour {
    
    public GameObject Body;
    public GameObject Guns;
    public float speed;

    private GameObject Hero;
    public GameObject Aim;

    private Vector3 Guns_vector;
	
	//инициализация, ищет player(Hero) координаты
	void Start () {
       
        Hero = GameObject.Find("Hero").gameObject;
    }

	//Действия каждый кадр
	void Update () {

        
        //Векторное вычисления для вызова угла
        Vector3 vector = new Vector3(Hero.transform.position.x, Hero.transform.position.y * 0, Hero.transform.position.z);
        float magnitude = (vector - gameObject.transform.position).magnitude;

        Guns_vector = Aim.gameObject.transform.position - gameObject.transform.position;
        float angle = Vector3.Angle(Guns_vector, vector - gameObject.transform.position);
        // Vector3.Angle is unsigned, so the sign of the cross product's y tells left from right,
        // and a negative y makes the turn negative.
        if (Vector3.Cross(Guns_vector, vector - gameObject.transform.position).y < 0) angle = -angle;
        if (magnitude <= 9000)
        {
            Body.transform.rotation = Quaternion.Euler(transform.eulerAngles.x, transform.eulerAngles.y + angle, transform.eulerAngles.z);
            Guns.transform.rotation = Quaternion.Euler(transform.eulerAngles.x, transform.eulerAngles.y + angle, transform.eulerAngles.z);
        }
    }
}

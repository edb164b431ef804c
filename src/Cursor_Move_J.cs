/*
 * Each frame, eases this object's rotation toward a point first_range ahead of Cursor_, offset by
 * (x, y) times second_range along this object's own axes, at rate sensitivity × deltaTime. When
 * that aim would pitch more than 65° down or 35° up, the vertical offset is dropped.
 */
using UnityEngine;
using UnityEngine.UI;
using System; // For array sort
using System.Collections.Generic; // For creating list array

public class Cursor_Move_J : MonoBehaviour {
    public GameObject cam;
    public GameObject test;
    public bool flag_debug = false;

    public GameObject Cursor_;
    public Text txt_x;
    public Text txt_y;

    public float sensitivity;
    public GameObject obg_target;
    bool flag_need_stop;

    public float first_range = 300f;
    public float second_range = 100f;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        flag_need_stop = false;
        Debug.DrawRay(this.transform.position, this.transform.forward * 10000, Color.red);

        float x;
        float y;

        // Both offsets are zero here, so h is zero and the target lies on Cursor_'s forward line.
        x = 0;
        y = 0;
        if (flag_debug == true)
        {
            txt_x.text = x.ToString();
            txt_y.text = y.ToString();
        }



        Vector3 new_pos;
        Vector3 h = this.transform.TransformDirection(new Vector3(x, y, 0) * second_range);//получ начало
        Vector3 k = new Vector3(x, y, 0) * second_range;//получ начало

        Debug.DrawRay(Cursor_.transform.position + Cursor_.transform.forward.normalized * first_range, h, Color.green);
        Debug.DrawRay(Cursor_.transform.position + Cursor_.transform.forward.normalized * first_range, k, Color.blue);
        new_pos = Cursor_.transform.position + Cursor_.transform.forward.normalized * first_range  + h;
        if (flag_debug == true)
        {
            // Marks the target point with a copy of test that is destroyed after one frame's
            // deltaTime.
            GameObject A = Instantiate(test, new_pos, new Quaternion(0, 0, 0, 0)) as GameObject;
            Destroy(A, 1f * Time.deltaTime);
        }

        var rotations = Quaternion.LookRotation(new_pos - Cursor_.transform.position);

        // Pitch Euler angles from 65° through 325° count as out of range; both tests split that
        // span at 200°.
        if (rotations.eulerAngles.x <= 325 && rotations.eulerAngles.x >= 200)
        {
            flag_need_stop = true;
        }
        if (rotations.eulerAngles.x >= 65 && rotations.eulerAngles.x <= 200)
        {
            flag_need_stop = true;
        }


        if (flag_need_stop == false)
        {
            transform.rotation = Quaternion.Lerp(transform.rotation, rotations, sensitivity * Time.deltaTime);
        }
        else
        {
            // Retries with only the horizontal offset.
            h = this.transform.TransformDirection(new Vector3(x, 0, 0) * second_range);//получ начало
            new_pos = Cursor_.transform.position + Cursor_.transform.forward.normalized * first_range + h;
            rotations = Quaternion.LookRotation(new_pos - Cursor_.transform.position);
            transform.rotation = Quaternion.Lerp(transform.rotation, rotations, sensitivity * Time.deltaTime);
        }
    }
}

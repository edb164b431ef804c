/*
 * Keeps this object on a sphere of radius range around the target while sliding it over that
 * sphere toward the point range units in front of the target. Start sizes list_for_rec; on each
 * frame Tracing_by_angle_ has Recurs fill slots 1 to count by repeatedly halving the arc between
 * that front point and the current position, with Cross giving each projected midpoint. Update, or
 * Forced_update when called, moves toward slot count, then re-aims from the target and resets the
 * distance to range. With flag_debug set it jumps straight to the front point.
 */
using System.Collections;
using UnityEngine;
using System;

public class Keep_distance: MonoBehaviour {

    public GameObject target;
    public float smouth;
    public GameObject test_sphere_red;
    public GameObject test_sphere_blue;
    private ArrayList al;
    private ArrayList list_for_rec;
    public float range;
    private int count;
    public int max_deep = 3;
    public float speed;
    public bool flag_debug;
    void Start()
    {
        // count is 2^max_deep - 1, for example 1+2+4 = 7 when max_deep is 3; max_deep must be at
        // least 1 so that slot count gets filled.
        count = (int)Calculate_count(max_deep);
        al=new ArrayList(16);
        list_for_rec = new ArrayList(count+1);
        // Slots hold placeholder objects until Recurs stores Vector3 values; Recurs writes slots 1
        // to count and never slot 0.
        for (int i = 0; i < count+1; i++)
        {
            UnityEngine.Object ob=new UnityEngine.Object();
            list_for_rec.Add(ob);
        }
    }
	// Update is called once per frame
	void Update () {
        if (flag_debug)
        {
            Vector3 right_vector = target.transform.position + target.transform.forward.normalized * range;
            transform.position = right_vector;
            Quaternion look_to = Quaternion.LookRotation(transform.position - target.transform.position);
            transform.rotation = look_to;
        } 
        else
        {
            Tracing_by_angle_();
            // Slot count is the midpoint nearest the current position, about 1/2^max_deep of the
            // arc toward the front point (1/8 for max_deep 3), and Lerp covers speed*deltaTime of
            // that gap.
            transform.position = Vector3.Lerp(transform.position,  
                (Vector3)(list_for_rec[count]), speed*Time.deltaTime);
            Quaternion look_to = Quaternion.LookRotation(transform.position - target.transform.position);
            transform.rotation = look_to;
            // Rotating (0,0,range) by the look rotation gives the point range units along the
            // target-to-object direction, which restores the exact distance after the Lerp.
            Vector3 test_rot = look_to * new Vector3(0, 0, range) + target.transform.position;
            transform.position = test_rot;
        }
	}
    /// <summary>
    /// Visual trace: steps 15 units at a time toward the front point, placing a red sphere at each
    /// step and a blue sphere at its projection onto the range sphere. It stops after 30 steps, or
    /// on reaching the front point when within one step of it.
    /// </summary>
    void Tracing()
    {
        Vector3 right_vector = target.transform.position + target.transform.forward.normalized * range;
        Vector3 cur_pos = transform.position;
        Vector3 basic_pos = cur_pos;
        Vector3 delta_vector=(right_vector-cur_pos);
        Vector3 delta_vector_normalized= delta_vector.normalized*15;
        int deep=0;
        while ((cur_pos-basic_pos).magnitude <= (right_vector - basic_pos).magnitude && deep<30)
        {
            GameObject test_sphere = Instantiate(test_sphere_red,
                    cur_pos + delta_vector_normalized, new Quaternion()) as GameObject;
            Vector3 calculate_pos = target.transform.position + (test_sphere.transform.position-target.transform.position).normalized*range;
            GameObject test_back_sphere = Instantiate(test_sphere_blue,
            calculate_pos, new Quaternion()) as GameObject;
            cur_pos += delta_vector_normalized;
            Destroy(test_sphere, 1*Time.deltaTime);
            Destroy(test_back_sphere, 1 * Time.deltaTime);
            if ((right_vector - cur_pos).magnitude < delta_vector_normalized.magnitude)
            {
                GameObject test_sphere_2 = Instantiate(test_sphere_red,
                    right_vector, new Quaternion()) as GameObject;
                Destroy(test_sphere_2, 1*Time.deltaTime);
                break;
            }
            deep++;
            }
    }
    void Tracing_by_angle_()
    {
        Vector3 right_vector = target.transform.position + target.transform.TransformDirection(0,0, range);
        Vector3 cur_pos = transform.position;
        // Subdivision starts at the middle slot (count+1)/2, which is slot 4 of 1 to 7.
        Recurs(0, right_vector, cur_pos, ((count+1)/2));

    }
    void Tracing_by_angle_debug()
    {
        Vector3 right_vector = target.transform.position + target.transform.TransformDirection(0, 0, range);
        Vector3 cur_pos = transform.position;

        Recurs(0,right_vector,cur_pos,((count+1)/2));
        for (int i = 1; i < count+1; i++)
        {
                GameObject test_sphere_2 = Instantiate(test_sphere_red,
                    (Vector3)list_for_rec[i], new Quaternion()) as GameObject;
                Destroy(test_sphere_2, 1 * Time.deltaTime);
            
        }
        // Marks the arc midpoint between the front point and the current position in blue.
        Vector3 bet = Cross(right_vector, cur_pos);
        GameObject test_sphere_bet = Instantiate(test_sphere_blue,
                    bet, new Quaternion()) as GameObject;
        Destroy(test_sphere_bet, 1 * Time.deltaTime);
    }
    /// <summary>
    /// Midpoint of v1 and v2 pushed out to distance range from the target: with the target at the
    /// origin, range 10, (10,0,0) and (0,0,10) give (7.07,0,7.07).
    /// </summary>
    Vector3 Cross(Vector3 v1, Vector3 v2)
    {
        Vector3 click = v2 - v1;
        click = click / 2;
        return (v1 + click - target.transform.position).normalized * range + target.transform.position;
    }
    /// <summary>
    /// Writes the midpoint of right and left into slot numb, then recurses on each half with the
    /// slot offset (count+1)/2^(deep+1). For max_deep 3 this fills slot 4, then 2 and 6, then 1, 3,
    /// 5 and 7, with lower slots lying toward right.
    /// </summary>
    void Recurs(int deep,Vector3 right,Vector3 left,int numb)
    {
        deep++;
        if (deep <= max_deep)
        {
            Vector3 cent = Cross(right, left);
            list_for_rec[numb] =cent;
            if (deep < max_deep)
            {
                Recurs(deep, right, cent, numb - (int)(((count + 1) / (Mathf.Pow(2, deep + 1)))));
                Recurs(deep, cent, left, numb + (int)(((count + 1) / (Mathf.Pow(2, deep + 1)))));
            }
        }
    }
    float Calculate_count(int n)
    {
        float ret = 0;
        for (int i = 0; i < n; i++)
        {
            ret+=Mathf.Pow(2,i);
        }
        return ret;
    }
    /// <summary>
    /// Same step as Update, but MoveTowards advances at most a fixed speed*deltaTime units instead
    /// of a fraction of the gap.
    /// </summary>
    public void Forced_update()
    {
        Tracing_by_angle_();
        transform.position = Vector3.MoveTowards(transform.position,
                (Vector3)(list_for_rec[count]), speed * Time.deltaTime);
        Quaternion look_to = Quaternion.LookRotation(transform.position - target.transform.position);
        transform.rotation = look_to;
        Vector3 test_rot = look_to * new Vector3(0, 0, range) + target.transform.position;
        transform.position = test_rot;
    }
}

/*
 * Turns device tilt from the accelerometer into rotation of this object: sideways tilt against a
 * baseline turns it around Y, and forward/back tilt against a baseline pitches it around X within
 * clamped limits. Start records the baseline readings and a starting tilt angle, and a delayed
 * ReStart re-reads the Y baseline. Each Update then calls right_left_move unless Debug_pause1 has
 * set the pause flag. quarter_change sorts the start and current tilt into numbered quarters, and
 * right_left_move uses the result to rework the vertical change when the device crosses quarters,
 * writing intermediate values to the debug Text fields.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class CursorMove : MonoBehaviour
{
    /// <summary>
    /// Multiplies the pitch change from forward/back tilt; Start negates it when the starting
    /// quarter is 2, which reverses the pitch direction.
    /// </summary>
    public float sensitivity_x = 1.5f;
    /// <summary>
    /// Multiplies the yaw change from sideways tilt, which is applied on every unpaused frame.
    /// </summary>
    public float sensitivity_y = 2f;
    /// <summary>
    /// Only right_left_move_gyro writes this object's rotation, and it reads the object's X angle
    /// back from it.
    /// </summary>
    public GameObject for_rotatation;
    Quaternion initialRotation_test;
    Quaternion gyroInitialRotation;
    Vector3 acceleration;
    Vector3 calculateAngle;
    /// <summary>
    /// Angles from Start's single sample; its X is passed to quarter_change as the starting angle
    /// on every frame.
    /// </summary>
    Vector3 start_calculateAngle;
    /// <summary>
    /// Baseline acceleration: movement on each frame is the current reading minus these, so the
    /// pose the device had at start is neutral.
    /// </summary>
    float start_x, start_y;
    public Text txt_x, txt_y, txt_w, txt_z;
    /// <summary>
    /// When true, Update skips all movement; Debug_pause1 toggles it.
    /// </summary>
    bool flag_debug_pause;
    bool gyro_;

    public bool debug;

    /// <summary>
    /// Set by quarter_change; after each call they hold one of "1" to "4", and Start and
    /// right_left_move parse them as integers.
    /// </summary>
    string start_quarter;
    string curr_quarter;

    void Awake()
    {
        // The gyroscope attitude is read only by right_left_move_gyro.
        Input.gyro.enabled = true;
    }

    /// <summary>
    /// Invoked 0.02 s after Start; it replaces start_y with a second reading and appends it to
    /// txt_w, while start_x keeps the first reading.
    /// </summary>
    void ReStart()
    {
        start_y = Input.acceleration.y;
        txt_w.text += "\n" + start_y;
    }
    /// <summary>
    /// Toggles the pause; when entering pause it writes each term of the same-sign formula that
    /// right_left_move uses, plus the result, to txt_z.
    /// </summary>
    public void Debug_pause1()
    {
        if (flag_debug_pause)
        {
            flag_debug_pause = false;
        }
        else
        {
            flag_debug_pause = true;
            float a = 1f * Mathf.Sign(start_y)+Mathf.Sign(Input.acceleration.y)*Mathf.Abs(Mathf.Abs(1) - Mathf.Abs(Input.acceleration.y))
    - start_y;
            txt_z.text = 1f * Mathf.Sign(start_y) + " + (" + Mathf.Sign(Input.acceleration.y) + 
                " * |" + Mathf.Abs(Mathf.Abs(1) - Mathf.Abs(Input.acceleration.y)) + "|) - (" + start_y + ") = " + a;
            txt_z.text += "\nstart_y = "+start_y;
        }
    }
    // Use this for initialization
    public void Start()
    {    
        // The labels are only shown or hidden here, but code below writes to them either way, so
        // all four Text references must be assigned.
        if(debug)
        {
            txt_y.gameObject.SetActive(true);
            txt_x.gameObject.SetActive(true);
            txt_w.gameObject.SetActive(true);
            txt_z.gameObject.SetActive(true);
        }
        else
        {
            txt_y.gameObject.SetActive(false);
            txt_x.gameObject.SetActive(false);
            txt_w.gameObject.SetActive(false);
            txt_z.gameObject.SetActive(false);
        }
        start_x = Input.acceleration.x;
        start_y = Input.acceleration.y;
        Invoke("ReStart", 0.02f);
        acceleration = Input.acceleration;
        // X is atan(z/y) and Z is atan(x/y), converted to degrees and each in -90..90; Y stays 0.
        // For example, acceleration (0, -0.7, -0.7) gives atan(1), so X is 45.
        calculateAngle = new Vector3(Mathf.Atan(acceleration.z / acceleration.y) / Mathf.Deg2Rad,
            0,
            Mathf.Atan(acceleration.x / acceleration.y) / Mathf.Deg2Rad);
        // Negative angles wrap into 270..360, so -30 becomes 330; only positive arctangents then
        // fall in quarter_change's 0..90 band.
        if (calculateAngle.x < 0) { calculateAngle.x = 360 + calculateAngle.x; }
        if (calculateAngle.y < 0) { calculateAngle.y = 360 + calculateAngle.y; }
        if (calculateAngle.z < 0) { calculateAngle.z = 360 + calculateAngle.z; }
        start_calculateAngle = calculateAngle;
        txt_y.text = start_calculateAngle.x.ToString();
        // Passing the start angle twice fills start_quarter; the returned flag is not needed here.
        quarter_change(start_calculateAngle.x, start_calculateAngle.x);
        // Quarter 2 means the angle is outside 0..90 and start_y is negative.
        if (Int32.Parse(start_quarter) == 2)
        {
            sensitivity_x *= -1;
            txt_y.text += "инверсия";
        }
        txt_w.text = start_y.ToString();
    }

    // Update is called once per frame
    void Update()
    {
        if (debug)
        {
            txt_z.text = Input.acceleration.x.ToString();
            txt_z.text += "\n" + Input.acceleration.y.ToString();
        }
        if (flag_debug_pause == false)
        {
            right_left_move();
        }
    }
    void right_left_move_gyro()
    {
        Input.gyro.enabled = true;
        float hrz_move = Input.acceleration.x - start_x;

        gameObject.transform.localEulerAngles = gameObject.transform.localEulerAngles + new Vector3(0, hrz_move, 0) * sensitivity_y;

        Quaternion targetRotation = Quaternion.Inverse(gyroInitialRotation) * Input.gyro.attitude;
        targetRotation = new Quaternion(-targetRotation.x, 0, 0, -targetRotation.w);
        for_rotatation.transform.rotation =
            Quaternion.Lerp(transform.rotation,
                          initialRotation_test * Quaternion.Inverse(targetRotation),
           8.0f * Time.deltaTime);

        transform.localEulerAngles = new Vector3(for_rotatation.transform.localEulerAngles.x,
            transform.localEulerAngles.y, transform.localEulerAngles.z);
        
        Debug.Log(transform.localEulerAngles.x);
        // X angles in (0,200) snap to 0 and those in (200,300) snap to 300, so pitch ends at 0 or
        // in 300..360, between -60 and 0 degrees.
        if (gameObject.transform.localEulerAngles.x > 0)
        {
            if (gameObject.transform.localEulerAngles.x < 200)
            {
                gameObject.transform.localEulerAngles = new Vector3(0, transform.localEulerAngles.y, transform.localEulerAngles.z);
            }
        }
        if (gameObject.transform.localEulerAngles.x < 300)
        {
            if (gameObject.transform.localEulerAngles.x > 200)
            {
                gameObject.transform.localEulerAngles = new Vector3(300, transform.localEulerAngles.y, transform.localEulerAngles.z);
            }
        }
    }
    /// <summary>
    /// Puts tilt into a quarter: an angle strictly between 0 and 90 gives 1 or 3, and anything else
    /// gives 2 or 4, with a negative Y acceleration choosing the lower number. The start side uses
    /// the sign of start_y, where Mathf.Sign(0) is 1 so zero counts as positive, and the current
    /// side uses the live reading. For example, a start of 45 with start_y -0.8 is "1", and a
    /// current 330 with y -0.5 is "2", so it returns true.
    /// </summary>
    bool quarter_change(float start_param, float curr_param)
    {
        if (start_param > 0 && start_param < 90)
        {
            start_quarter = "13";
            if (Mathf.Sign(start_y) < 0)
            {
                start_quarter = "1";
            }
            else
            {
                start_quarter = "3";
            }
        }
        else
        {
            start_quarter = "24";
            if (Mathf.Sign(start_y) < 0)
            {
                start_quarter = "2";
            }
            else
            {
                start_quarter = "4";
            }
        }
        if (curr_param > 0 && curr_param < 90)
        {
            curr_quarter = "13";
            if (Input.acceleration.y < 0)
            {
                curr_quarter = "1";
            }
            else
            {
                curr_quarter = "3";
            }
        }
        else
        {
            curr_quarter = "24";
            if (Input.acceleration.y < 0)
            {
                curr_quarter = "2";
            }
            else
            {
                curr_quarter = "4";
            }
        }
        txt_y.text = "стартовая: " + start_quarter + "\nтекущая: " + curr_quarter;
        if (start_quarter != curr_quarter)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// Per-frame movement: recomputes the tilt angle as Start does, takes the horizontal and
    /// vertical change from the baselines, reworks the vertical change by quarter, then applies yaw
    /// and a clamped pitch.
    /// </summary>
    void right_left_move()
    {
        acceleration = Input.acceleration;
        calculateAngle = new Vector3(Mathf.Atan(acceleration.z / acceleration.y) / Mathf.Deg2Rad,
            0,
            Mathf.Atan(acceleration.x / acceleration.y) / Mathf.Deg2Rad);
        if (calculateAngle.x < 0) { calculateAngle.x = 360 + calculateAngle.x; }
        if (calculateAngle.y < 0) { calculateAngle.y = 360 + calculateAngle.y; }
        if (calculateAngle.z < 0) { calculateAngle.z = 360 + calculateAngle.z; }
        float hrz_move = Input.acceleration.x - start_x;
        float vert_move = Input.acceleration.y - start_y; 
        // On a quarter change, one of three treatments of vert_move below is chosen; otherwise the
        // raw Y difference is used.
        if (quarter_change(start_calculateAngle.x, calculateAngle.x))
        {
            txt_x.text = "СМЕНА ЧЕТВЕРТИ";
            if (Mathf.Sign(start_y) != Mathf.Sign(Input.acceleration.y))
            {
                txt_x.text += "\nИ ЗНАКА";
                // Quarters two apart (1 and 3, or 2 and 4) are opposite; there vert_move is
                // negated unless the start quarter is 4.
                if (Mathf.Abs(Int32.Parse(start_quarter)- Int32.Parse(curr_quarter))==2)
                {
                    txt_x.text += " !!!ПРОТИВОПОЛОЖНАЯ ЧЕТВЕРТЬ";
                    if (start_quarter == "4")
                    {
                    }
                    else
                    {
                        vert_move *= -1;
                    }
                }
                else
                { 
                // Adjacent quarters with a sign change keep the raw difference.
                vert_move = Input.acceleration.y - start_y;
                }
            }
            else
            {
                txt_x.text += "\nЗНАК ТОТ ЖЕ";

                // Example: start_y -0.8 and current y -0.3 give -1 + (-1 * 0.7) + 0.8 = -0.9,
                // where the raw difference would be 0.5.
                vert_move = 1f * Mathf.Sign(start_y) +
                            Mathf.Sign(Input.acceleration.y) * Mathf.Abs(Mathf.Abs(1) - Mathf.Abs(Input.acceleration.y))
                               - start_y;
                txt_x.text += "\n" + vert_move;
            }
        }
        else
        {
            txt_x.text = "ЧЕТВЕРТЬ ТАЖЕ";
            vert_move = Input.acceleration.y - start_y;
        }

        // Read before yaw is applied; values above 200 are shifted by -360, so 330 becomes -30
        // before the test below.
        float previos_euler_x = gameObject.transform.localEulerAngles.x;
        gameObject.transform.localEulerAngles = gameObject.transform.localEulerAngles + new Vector3(0, hrz_move, 0) * sensitivity_y;
        if (previos_euler_x > 200) { previos_euler_x = previos_euler_x - 360; }
        if (previos_euler_x < 200)
        {
            gameObject.transform.localEulerAngles = gameObject.transform.localEulerAngles + 
                new Vector3( vert_move, 0, 0 ) * sensitivity_x;
            // Pitch is clamped to 65 on one side and 325 (-35) on the other, with 200 splitting
            // the two ranges; for example, 70 becomes 65 and 300 becomes 325.
            if (gameObject.transform.localEulerAngles.x > 65 && (gameObject.transform.localEulerAngles.x < 200))
            {
                gameObject.transform.localEulerAngles = new Vector3(65,transform.localEulerAngles.y,transform.localEulerAngles.z);
            }
            if ((gameObject.transform.localEulerAngles.x < 325) && (gameObject.transform.localEulerAngles.x > 200))
            {
                gameObject.transform.localEulerAngles = new Vector3(325, transform.localEulerAngles.y, transform.localEulerAngles.z);
            }
        }
    }
}

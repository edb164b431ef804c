/*
 * Turns the phone's accelerometer tilt into yaw and pitch for this object each frame. Start
 * samples the resting reading and, from its tilt angle and the sign of its y axis, assigns a
 * quarter "1" to "4". Each frame right_left_move compares that against the live quarter through
 * quarter_change and uses the result to choose how the pitch delta is derived, while the yaw delta
 * comes straight from the change in x. Both deltas are eased in with Quaternion.Lerp, and pitch is
 * clamped afterwards. Debug_pause1 toggles a flag that halts this movement and prints the terms of
 * the pitch formula to the debug texts.
 */
using UnityEngine;
using UnityEngine.UI;
using System; // For array sort
using System.Collections.Generic; // For creating list array

public class CursorMove_2 : MonoBehaviour
{
    /// <summary>
    /// Scales the pitch delta in right_left_move, and Start negates it when the resting quarter is
    /// "2".
    /// </summary>
    public float sensitivity_x = 1.5f;
    /// <summary>
    /// Scales the yaw delta.
    /// </summary>
    public float sensitivity_y = 2f;

    public GameObject for_rotatation;
    Quaternion initialRotation_test;
    Quaternion gyroInitialRotation;

    Vector3 acceleration;

    Vector3 calculateAngle;

    /// <summary>
    /// Tilt angles at Start, the baseline that every later quarter check compares with.
    /// </summary>
    Vector3 start_calculateAngle;

    /// <summary>
    /// Resting accelerometer readings; each frame's deltas are measured from these.
    /// </summary>
    float start_x;
    float start_y;

    public Text txt_x;
    public Text txt_y;
    public Text txt_w;
    public Text txt_z;

    bool flag_debug_pause;

    bool gyro_ = false;

    public bool debug;

    /// <summary>
    /// After quarter_change these always hold a single digit, so Int32.Parse on them succeeds.
    /// </summary>
    string start_quarter;    //1 2 3 4
    string curr_quarter;   //1 2 3 4

    void Awake()
    {
        Input.gyro.enabled = true;
    }

    /// <summary>
    /// Runs 0.02 s after Start via Invoke and re-reads start_y, replacing the first sample; start_x
    /// and the start quarter keep their Start values.
    /// </summary>
    void ReStart()
    {
        start_y = Input.acceleration.y;
        txt_w.text += "\n" + start_y.ToString();
    }
    /// <summary>
    /// Each call flips flag_debug_pause; on the call that pauses, it evaluates the same-sign pitch
    /// formula from right_left_move on the current reading and writes each term to txt_z.
    /// </summary>
    public void Debug_pause1()
    {
        if (flag_debug_pause == true)
        {
            flag_debug_pause = false;
        }
        else
        {
            flag_debug_pause = true;
            float result_;
            result_ = (1f * Mathf.Sign(start_y)) + Mathf.Sign(Input.acceleration.y) * Mathf.Abs(Mathf.Abs(1) - Mathf.Abs(Input.acceleration.y)) - start_y;
            txt_z.text = (1f * Mathf.Sign(start_y)).ToString() + " + (" + Mathf.Sign(Input.acceleration.y).ToString() + " * |" + (Mathf.Abs(Mathf.Abs(1) - Mathf.Abs(Input.acceleration.y))).ToString() + "|) - (" + start_y.ToString() + ") = " + result_.ToString();
            txt_z.text += "\nstart_y = " + start_y.ToString();
        }

    }
    // Use this for initialization
    public void Start()
    {
        // The texts are only hidden here, and txt_x, txt_y and txt_w are still written on every
        // run, so all four must be assigned even with debug off.
        if (debug == true)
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
        //Определение положения на старте
        acceleration = Input.acceleration;
        // x is the atan of z over y in degrees and z the atan of x over y; atan returns values
        // between -90 and 90, and a zero y with a non-zero numerator gives plus or minus 90
        // through infinite division. The normalizing below turns -30 into 330.
        calculateAngle = new Vector3(
                Mathf.Atan(acceleration.z / acceleration.y) / (Mathf.PI / 180),
                0,
                Mathf.Atan(acceleration.x / acceleration.y) / (Mathf.PI / 180));

        // normalize from 0 to 360
        if (calculateAngle.x < 0)
            calculateAngle.x = 360 + calculateAngle.x;

        // The y angle is always 0, so this branch never runs.
        if (calculateAngle.y < 0)
            calculateAngle.y = 360 + calculateAngle.y;

        if (calculateAngle.z < 0)
            calculateAngle.z = 360 + calculateAngle.z;

        start_calculateAngle = calculateAngle;
        txt_y.text = start_calculateAngle.x.ToString();
        // Passing the start angle for both arguments only fills start_quarter; the returned value
        // is ignored.
        quarter_change(start_calculateAngle.x, start_calculateAngle.x);
        if (Int32.Parse(start_quarter) == 2)
        {
            // A resting quarter of "2" reverses the pitch direction for the whole session.
            sensitivity_x = sensitivity_x * -1;
            txt_y.text += "инверсия";
        }

        txt_w.text = start_y.ToString();
    }

    // Update is called once per frame
    void Update()
    {
        if (debug == true)
        {
            txt_z.text = Input.acceleration.x.ToString();
            txt_z.text += "\n" + Input.acceleration.y.ToString();
        }
        if (flag_debug_pause == false)
            right_left_move();

    }


    /// <summary>
    /// An angle strictly between 0 and 90 degrees is quarter 1 or 3; anything else (0 itself, or
    /// 270 to 360 from negative atan values) is 2 or 4. The lower number is picked when the y
    /// reading is negative: start_y for the start quarter, the live reading for the current one.
    /// Mathf.Sign treats 0 as positive, so a zero y lands in 3 or 4 on both sides. Example: start
    /// 30° with y -0.8 gives "1", and current 330° with y -0.7 gives "2", so the call returns true.
    /// Each call also overwrites txt_y.
    /// </summary>
    bool quarter_change(float start_param, float curr_param)
    {

        if (start_param > 0 && start_param < 90) // 1 3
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

        if (curr_param > 0 && curr_param < 90) // 1 3
        {
            curr_quarter = "13";
            if (Input.acceleration.y < 0)
            {
                curr_quarter = "1";
            }
            else
                curr_quarter = "3";
        }
        else
        {
            curr_quarter = "24";
            if (Input.acceleration.y < 0)
            {
                curr_quarter = "2";
            }
            else
                curr_quarter = "4";
        }

        txt_y.text = "стартовая: " + start_quarter + "\nтекущая: " + curr_quarter;

        if (start_quarter == curr_quarter)
        {
            return false;
        }
        return true;

    }

    void right_left_move()//Move on right and left sideways
    {
        acceleration = Input.acceleration;
        calculateAngle = new Vector3(
               Mathf.Atan(acceleration.z / acceleration.y) / (Mathf.PI / 180),
               0,
               Mathf.Atan(acceleration.x / acceleration.y) / (Mathf.PI / 180));

        if (calculateAngle.x < 0)
            calculateAngle.x = 360 + calculateAngle.x;

        if (calculateAngle.y < 0)
            calculateAngle.y = 360 + calculateAngle.y;

        if (calculateAngle.z < 0)
            calculateAngle.z = 360 + calculateAngle.z;

        // x feeds yaw and y feeds pitch; y may be replaced below.
        float x = Input.acceleration.x - start_x;
        float y = Input.acceleration.y - start_y;

        if (quarter_change(start_calculateAngle.x, calculateAngle.x) == true)
        {
            txt_x.text = "СМЕНА ЧЕТВЕРТИ";
            // Mathf.Sign returns 1 for zero, so a zero reading counts as positive here.
            if (Mathf.Sign(start_y) != Mathf.Sign(Input.acceleration.y))
            {
                txt_x.text += "\nИ ЗНАКА";
                // A gap of 2 means opposite quarters (1 and 3, or 2 and 4), and y is then negated
                // unless the start was "4"; gaps of 1 or 3 keep the plain delta.
                if (Mathf.Abs(Int32.Parse(start_quarter) - Int32.Parse(curr_quarter)) == 2)
                {
                    txt_x.text += " !!!ПРОТИВОПОЛОЖНАЯ ЧЕТВЕРТЬ";
                    if (start_quarter == "4")
                    {
                    }
                    else
                    {
                        y = y * -1;
                    }

                }
                else
                {
                    y = Input.acceleration.y - start_y;
                }
            }
            else
            {
                txt_x.text += "\nЗНАК ТОТ ЖЕ";
                // Mirrors the reading around magnitude 1 before subtracting the baseline: with
                // start_y -0.8 and a reading of -0.7 this gives -1 + (-1 × 0.3) + 0.8 = -0.5,
                // where the plain delta would be 0.1.
                y = (1f * Mathf.Sign(start_y)) + 
                    Mathf.Sign(Input.acceleration.y) * Mathf.Abs(Mathf.Abs(1) - Mathf.Abs(Input.acceleration.y)) - start_y;
                txt_x.text += "\n" + y;
            }
        }
        else
        {
            txt_x.text = "ЧЕТВЕРТЬ ТАЖЕ";
            y = Input.acceleration.y - start_y;
        }

        // Pitch before this frame's yaw step, read first so that the range check below uses the
        // unchanged value.
        float xr = gameObject.transform.localEulerAngles.x;


        // Adds the scaled yaw to the Euler angles only to read back the wrapped target, then
        // restores the old angles so that the real change comes from the Lerp below.
        Vector3 olddrotYaw = gameObject.transform.localEulerAngles;

        gameObject.transform.localEulerAngles += new Vector3(0, x, 0) * sensitivity_y * 10;
        Vector3 newrotYaw = gameObject.transform.localEulerAngles;
        gameObject.transform.localEulerAngles = olddrotYaw;

        Quaternion lerpd_rotatation_old;
        lerpd_rotatation_old = new Quaternion();
        Quaternion lerpd_rotatation_new;
        lerpd_rotatation_new = new Quaternion();

        lerpd_rotatation_old.eulerAngles = olddrotYaw;
        lerpd_rotatation_new.eulerAngles = newrotYaw;

        // Moves 5 × deltaTime of the way to the target, which is 0.1 at 50 fps, so a 2° target
        // step turns about 0.2° this frame.
        this.gameObject.transform.rotation = Quaternion.Lerp(lerpd_rotatation_old, lerpd_rotatation_new, 5f * Time.deltaTime);


        // Maps pitch above 200° to a negative value, so the check below passes for every input
        // except exactly 200°.
        if (xr > 200f)
        {
            xr -= 360;
        }
        if (xr < 200f)
        {
            Vector3 olddrot = gameObject.transform.localEulerAngles;
            // Same read-back-and-restore as for yaw, now on the x axis with y as the delta.
            gameObject.transform.localEulerAngles += new Vector3(y, 0, 0) * sensitivity_x * 10;
            Vector3 newrot = gameObject.transform.localEulerAngles;
            gameObject.transform.localEulerAngles = olddrot;

            Quaternion lerpd_rotatation_old_1;
            lerpd_rotatation_old_1 = new Quaternion();
            Quaternion lerpd_rotatation_new_1;
            lerpd_rotatation_new_1 = new Quaternion();

            lerpd_rotatation_old_1.eulerAngles = olddrot;
            lerpd_rotatation_new_1.eulerAngles = newrot;

            this.gameObject.transform.rotation = Quaternion.Lerp(lerpd_rotatation_old_1, lerpd_rotatation_new_1, 5f * Time.deltaTime);

            // Pitch between 65° and 200° snaps to 65°, and pitch between 200° and 325° snaps to
            // 325°, which keeps it within -35° to 65°.
            if (gameObject.transform.localEulerAngles.x > 65f)
            {
                if (gameObject.transform.localEulerAngles.x < 200f)
                {
                    gameObject.transform.localEulerAngles = new Vector3(65f, transform.localEulerAngles.y, transform.localEulerAngles.z);
                }
            }
            if (gameObject.transform.localEulerAngles.x < 325f)
            {
                if (gameObject.transform.localEulerAngles.x > 200f)
                {
                    gameObject.transform.localEulerAngles = new Vector3(325f, transform.localEulerAngles.y, transform.localEulerAngles.z);
                }
            }
        }
    }
}

/*
 * Manages a pool of decoy launches, each with its own cooldown slot that counts down every frame;
 * a slot below zero is ready. Update counts the ready slots for the label and drives the button's
 * fill: while none is ready it shows the progress of the slot closest to ready, and otherwise it
 * runs down a pause timer. ShotFakeTarget takes the first ready slot, restarts its cooldown and
 * launches a decoy that is destroyed after eight seconds.
 */
using UnityEngine;
using UnityEngine.UI;
public class FakeTarget : MonoBehaviour {

    public float speed;
    public GameObject FakeTarget_;
    public GameObject FakeTargetBotton;
    public float CD;
    public float pause_;
    private float pause;
    private float[] CDfake_targets;
    public Text txt_count;
    public int FakeTargetCount = 3;
    private int ready_count;

	void Start () {
        // Slots start at 0, which is not below zero, so they become ready only after the first
        // frame's subtraction.
        CDfake_targets =  new float [FakeTargetCount];
        pause = pause_;
        ready_count = FakeTargetCount;
	}

	void Update () {
        ready_count = 0;
        for (int i = 0; i < FakeTargetCount; ++i)
        {
            if (CDfake_targets[i] < 0) ready_count += 1;
        }
        if (txt_count != null) txt_count.text = ready_count.ToString();
        for (int i = 0; i < FakeTargetCount; ++i)
        {
            CDfake_targets[i] -= Time.deltaTime;
        }
        int ready_index = -1;
        for (int i = 0; i < FakeTargetCount; ++i)
            if (CDfake_targets[i] < 0)
            {
                ready_index = i;
                break;
            }
        
        if (ready_index == -1)
        {
            float Fake_time = float.MaxValue;
            for (int i = 0; i < FakeTargetCount; ++i)
            {
                if (CDfake_targets[i] < Fake_time)
                {
                    Fake_time = CDfake_targets[i];
                }
            }
            // Fake_time is the smallest remaining cooldown; with CD 10 and 4 seconds left, the
            // fill is 1 - 0.4 = 0.6.
            FakeTargetBotton.GetComponent<Image>().fillAmount = 1 - Fake_time / CD;
        }
        else
        {
            pause -= Time.deltaTime;
            if (pause > 0)
            {
                FakeTargetBotton.GetComponent<Image>().fillAmount = 1 - pause/pause_;
            }
            else
            {
                
            }
        }
            
	}

    public void ShotFakeTarget()
    {
        int index = -1;
        for (int i = 0; i < FakeTargetCount; ++i)
            if (CDfake_targets[i] < 0)
            {
                CDfake_targets[i] = CD;
                index = i;
                break;
            }
        if (index != -1)
        {
            Debug.Log(index);
            GameObject bullet = Instantiate(FakeTarget_, transform.position, new Quaternion()) as GameObject;

		    // Launch velocity is speed along both local x and z, so the decoy flies diagonally
		    // forward and to the side.
		    bullet.GetComponent<Rigidbody>().velocity = transform.TransformDirection(new Vector3(speed, 0f, speed));
            Destroy(bullet, 8);
	    }
    }
}

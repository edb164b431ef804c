/*
 * Spawns copies of object_to_spawn at the child positions of spawn_points, parents them under the
 * "Enemy" object and reports each spawn and each vanished copy to an optional WinScript. Start
 * freezes time, sets max_count from the current level and places a first batch at distinct random
 * points. Update then drops destroyed copies and counts down per-point pauses. While the total and
 * simultaneous limits allow, it spawns one copy per frame at the first point whose pause has
 * expired.
 */
using UnityEngine;
using System.Collections;

public class SpawnHuman : MonoBehaviour {

    #region Параметры
    public GameObject spawn_points;
    public GameObject object_to_spawn;
    public int type;
    public int max_count;
    public int max_one_time_count;
    public float pause_between_spawns;


    
    
    #endregion

    #region Старт
    private Vector3[] all_spawn_points;
    private Vector3[] all_spawn_points_for_now;
    private float[] little_pauses_for_each_point;
    public float little_pause_value;
    private int count_all;

    private ArrayList all_resp_object_array;

    public GameObject object_with_win_script;

    public bool flag_find_points_itself;

    public int start_count = 1;
    public bool flag_put_spawn_points = false;
    public int lvl_multiplier = 1;

    void Fake_start()
    {
        
    }
    void Start () {
        // With timeScale at 0, Time.deltaTime is 0, so no pause counts down and Update spawns
        // nothing until another script resumes time.
        Time.timeScale = 0;

        if (flag_find_points_itself)
        {
            spawn_points = GameObject.Find("SpawnPoints");
        }

        // Overwrites any Inspector value, for example CurrentLevel 2, lvl_multiplier 3 and
        // start_count 1 give 7 spawns in total.
        max_count = (MApplication.CurrentLevel * lvl_multiplier) + start_count;


        count_all = 0;
        if (object_with_win_script != null)
        {
            WS = object_with_win_script.GetComponent<WinScript>();
        }
        all_resp_object_array = new ArrayList();

		little_pauses_for_each_point = new float[spawn_points.transform.childCount];
		for (int i = 0; i < spawn_points.transform.childCount; i++) {
			little_pauses_for_each_point[i] = 0;
		}

		all_spawn_points = new Vector3[spawn_points.transform.childCount];
		for (int i = 0; i < spawn_points.transform.childCount; i++) {
			all_spawn_points[i] = spawn_points.transform.GetChild(i).transform.position;
		}
		
		// Both names share one array at first, but each pick below replaces
		// all_spawn_points_for_now with a new, shorter array, so all_spawn_points keeps every
		// point.
		all_spawn_points_for_now = all_spawn_points;

		for (int i = 0; i < all_spawn_points.Length; i++) {
			// Spawns only for the first min(point count, max_one_time_count, max_count)
			// iterations, for example 5 points and a limit of 3 give three copies at three
			// different points.
			if (i < max_one_time_count && i < max_count) {
                int variant = Random.Range(0, all_spawn_points_for_now.Length);
                
				GameObject resp_object = Instantiate(object_to_spawn, all_spawn_points_for_now[variant], new Quaternion(0, 0, 0, 0)) as GameObject;

                resp_object.transform.parent = GameObject.Find("Enemy").transform;
				Transform obj_tr = transform.parent;

                // Only this first batch receives the movement points, copies spawned in Update do
                // not.
                if (flag_put_spawn_points)
			    {
                    if (resp_object.GetComponent<AllAboutZomby>() != null)
                    {
                        resp_object.GetComponent<AllAboutZomby>().movement_points = spawn_points;
			        }
                    else if (resp_object.GetComponent<MoveTestScript>() != null)
                        resp_object.GetComponent<MoveTestScript>().movement_points = spawn_points;
			    }

                while (obj_tr != null)
                {
				    obj_tr = obj_tr.transform.parent;
                }

				count_all++;

			    all_resp_object_array.Add(resp_object);

                if (WS != null)
                {
                    WS.Add();
                }

                // Finds the chosen point's index in the full list by position, and if two points
                // share a position the last match wins.
                int index_for_pause = -1;
                for (int k = 0; k < all_spawn_points.Length; k++)
                {
                    if (all_spawn_points[k] == all_spawn_points_for_now[variant])
                    {
                        index_for_pause = k;
                    }
                }
                little_pauses_for_each_point[index_for_pause] = little_pause_value;

                if (resp_object.GetComponent<RandomMoveBetweenPoints>() != null)
                {
                    resp_object.GetComponent<RandomMoveBetweenPoints>().back_point = all_spawn_points_for_now[variant];
                }

			    // Drops the used point so that no two copies in the first batch share a point.
			    Vector3[] all_spawn_points_buffer = new Vector3[all_spawn_points_for_now.Length - 1];
                int j = 0, j1 = 0;
                for (; j < all_spawn_points_for_now.Length; j++)
			    {
                    if (j != variant)
				    {
					    all_spawn_points_buffer[j1] = all_spawn_points_for_now[j];
					    j1++;
			    	}
			    }
			    all_spawn_points_for_now = all_spawn_points_buffer;

            }
		}
    }
    /// <summary>
    /// Stays null when object_with_win_script is unset, and then every Add and Remove call is
    /// skipped.
    /// </summary>
    WinScript WS;
    #endregion
    #region Обновление
    // Update is called once per frame

    void Update () {

        #region Присутствие зомбей
        // The cast makes the check use Unity's null test for destroyed objects. RemoveAt shifts
        // the indexes, so the break removes at most one entry per frame and clears further
        // destroyed copies on later frames.
        for (int j = all_resp_object_array.Count, i = 0; i < j; i++)
        {
            if ((GameObject)all_resp_object_array[i] == null)
            {
                all_resp_object_array.RemoveAt(i);
                if (WS != null)
                {
                    WS.Remove();
                }
                break;
            }
        }
        #endregion

		for (int i = 0; i < all_spawn_points.Length; i++) {
			little_pauses_for_each_point[i] -= Time.deltaTime;
		}

        #region Создание перса
		// count_all never goes down, so once max_count copies have spawned, no more appear even
		// after all are destroyed.
		if (count_all < max_count && all_resp_object_array.Count < max_one_time_count)
        {
            for (int i = 0; i < little_pauses_for_each_point.Length; i++)
            {
				// Any point below zero is ready, and the break limits spawning to one copy per
				// frame.
				if (little_pauses_for_each_point[i] < 0) {

					GameObject resp_object = Instantiate(object_to_spawn, all_spawn_points[i], new Quaternion(0, 0, 0, 0)) as GameObject;
                    resp_object.transform.SetParent(GameObject.Find("Enemy").transform);
                    Debug.Log(resp_object.transform.parent);
					count_all++;
					all_resp_object_array.Add(resp_object);

                    if (WS != null)
                    {
                        WS.Add();
                    }
					little_pauses_for_each_point[i] = little_pause_value;

                    break;
				}
            }
        }
        #endregion
    }

    #endregion

}

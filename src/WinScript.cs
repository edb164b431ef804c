/*
 * Detects when a level's enemies are gone and then pays out the win once. Update waits 0.2 seconds
 * before Fake_start gathers the enemies or the main target, then checks each frame whether they
 * are all destroyed. Add and Remove keep a separate count. Either path reaches SetCount(0), which
 * grades the time shown on the timer text, credits Money in PlayerPrefs and shuts down the level's
 * controls.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class WinScript : MonoBehaviour
{
	public UIGame _UI;
    public GameObject timer;
	public Text EnemyCount;
    public int starsCount = 3;
    private int time_i;
    private float t;

    public GameObject[] enemies;

	/// <summary>
	/// Set after the first payout so that later calls to SetCount do nothing.
	/// </summary>
	bool win;

	int count_;

    public bool flag_dont_count = false;
    public bool flag_dont_count_dead = false;
    public bool flag_enemy_static = false;
    public bool flag_enemy_spawn_on_start = false;
    public bool flag_enemy_spawn_dynamically = false;
    public bool flag_is_one_main_target = false;
    GameObject enemy_main;


    bool flag_started = false;
    float pause_;

    void Awake()
    {
        
    }
    void Start()
    {
    }
    void Fake_start()
    {

        if (flag_enemy_static == true)
        {
            enemies = GameObject.FindGameObjectsWithTag("Enemy");
        }
        if(flag_is_one_main_target == true)
        {
            enemy_main = GameObject.Find("MainEnemy");
        }
    }
    void Update()
    {
        // The wait gives scene objects time to appear before the enemies are gathered.
        if (pause_ < 0.2f)
        {
            pause_ += Time.deltaTime;
            return;
        }

        else if (flag_started == false)
        {
            Fake_start();
            flag_started = true;

        }
        if (flag_started == true)
        { 
            if (flag_is_one_main_target == true)
            {
                if(enemy_main == null)
                {
                    SetCount(0);
                    return;
                }
            }
            else
            {
                int alive_count = 0;
                // Destroyed objects compare equal to null, so only live ones are counted; an empty
                // array counts as all gone.
                for (int i = 0; i < enemies.Length; i++)
                {
                    if (enemies[i] != null)
                    {
                        alive_count += 1;
                    }
                }
                if (alive_count == 0)
                {
                    SetCount(0);
                    return;
                }
            }
        }

       
        
    }
    /// <summary>
    /// Ignored in main-target mode; Remove bringing the count to 0 also ends the level.
    /// </summary>
    public void Add()
    {
        if(flag_is_one_main_target == false)
        {
            count_ = count_ + 1;
            SetCount(count_);
        }
        
    }
	public void Remove(){
        if (flag_is_one_main_target == false)
        {
            count_ = count_ - 1;
            SetCount(count_);
        }
		 
	}
	/// <summary>
	/// The parameter hides the field of the same name.
	/// </summary>
	public void SetCount(int count_)
	{
		if (count_ == 0 && win == false) 
		{
            Debug.Log(count_ + "  победа");
            // Expects text like m:ss.x with ':' before '.', and Remove throws if either is
            // missing. "5:20.3" gives str1 "5" and str2 "5:20", trimmed to "20", so 320 seconds.
            string timer_ = timer.GetComponent<Text>().text;
            string str1 = timer_.Remove(timer_.IndexOf(':'));
            string str2 = timer_.Remove(timer_.IndexOf('.'));
            str2 = str2.Replace(str1 + ":", string.Empty);
            int min = Int32.Parse(str1);
            int sec = Int32.Parse(str2);
            int all_sec = min * 60 + sec;
            // 320 seconds earns 2 stars; under 310 earns 3, and 330 or more earns 1.
            starsCount = 1;
            if (all_sec < 330)
            {
                starsCount = 2;
            }
            if (all_sec < 310)
            {
                starsCount = 3;
            }
            // With 2 stars, level 7 and a roll of 100: 1299 × (1 + 7/5 = 2) + 100 = 2698, halved
            // to 1349. The roll ranges from 0 to 299.
            int award_ = ((600 + 350 * starsCount - 1) * (1 + MApplication.CurrentLevel / 5) + UnityEngine.Random.RandomRange(0, 300));
            award_ = award_ / 2;
            int old_value = PlayerPrefs.GetInt("Money");
            int new_value = old_value + award_;
            PlayerPrefs.SetInt("Money",new_value);

			_UI.GetComponent<UIGame>().Complete(true,starsCount);
            GameObject.Find("Hero").GetComponentInChildren<New_Shot>().FireButtonOff();
            GameObject.Find("Cursor").GetComponent<CursorMove>().enabled = false;
			if(GameObject.Find("KGFMapSystem") != null)
				GameObject.Find("KGFMapSystem").gameObject.SetActive(false);

			win = true;
		}
	}
}

using UnityEngine;
using System;
using UnityEngine.UI;

// Таймер, работаюший в игре, для подсчета сколько времени прошло в уровне.

public class Timer : MonoBehaviour {
	public GameObject tip;		// декорация, при скрытии которой происходит запуск таймера игрока
	public GameObject timer;	// тот самый таймер
	private bool notstart;		// таймер еще не запущен
	private float time_;		// обнуляется при старте
	public int timersecond;		// количество прошедших секунд в текущей минуте
	public float secondgametime;// время, прошедшее в текущей секунде
	public float secondgametimereset; // значение сброса секунды
	public float minedgametime; //сколько минут
	public float minegametimereset; //сброс минут
	public float secondend; // дробная часть секунды для отображения
	private string str_secondend;
	
	void Start () {
		time_=0;
		notstart=true;
		timer.gameObject.GetComponent<Text>().text="0:00";
	}
	
	void Update () {
		if (notstart){
			if ((tip!=null)&&(tip.active==false)){
				notstart=false;
			}
		}
		else{
			secondgametime=secondgametime+Time.deltaTime;
			if (secondgametime>=1){
				timersecond=timersecond+1;
			}
			secondend=secondgametime-(int)secondgametime;
			str_secondend=secondend.ToString();
			int kolvo_simvolov=str_secondend.IndexOf('.');
			str_secondend=str_secondend.Remove(0, kolvo_simvolov+1);
			if (str_secondend.Length>2){
				str_secondend=str_secondend.Remove(2);
			}
			if (secondgametime>=1){
				secondgametime=secondgametimereset;
			}
			if (timersecond>=60){
				minedgametime++;
				timersecond=0;
			}
			if (minedgametime>=60){
				minedgametime=minegametimereset;
			}
			
			
			string TimeString=minedgametime.ToString() + ":" + timersecond.ToString()+"." +str_secondend;
			timer.GetComponent<Text>().text=TimeString;
		}
		
		
		
	}
	
	//возвращается текущее время игры в интовом значении. целое число секунд.
	public int return_int_time(){
		Debug.Log(minedgametime);
		Debug.Log(timersecond);
		float output_=minedgametime*60+timersecond;
		Debug.Log(output_);
		String str_output=output_.ToString();
		Debug.Log(str_output);
		int int_output=int.Parse(str_output);
		Debug.Log(int_output);
		return int_output;
	}
}

/*
 * Measures elapsed time that can be paused and resumed, reading the clock through a chain of
 * parent timers up to the root I.
 */
using UnityEngine;

public class Timer
{
	#region staic

	public static Timer I = new Timer();
	#endregion

	#region private
	private Timer parent;
	private bool init;

	private float accum;
	private float start;
	public Timer() : this(I) { }
	#endregion
	
	#region public
	public bool paused = true;
	public Timer(Timer parent){
		this.parent = parent;
	}


	public float Now(){
		if(parent == null) return Time.time;
		return parent.Now();
	}

	public void Check(){
		if(init) return;
		init = true;
		Restart();
	}

	public void Restart(){
		paused = false;
		accum = 0f;
		start = Now();
	}
	
	public float Elapsed(){
		Check();
		if(paused) return accum;
		return accum + Now() - start; 
	}



	public void Continue(){
		Check();
		start = Now();
		paused = false;
	}
	public void ExtraContinue(){

		if(InGame.I.mode is Mode_Fast){
			((Mode_Fast)InGame.I.mode).RestartTimer();
		}
		else if(InGame.I.mode is Mode_Classic){
			HUD.I.bonus_time += HUD.I.maximum_time/3; 
		}
		InGame.I.won = false;
		InGame.I.timeover = false;
		start = Now();
		paused = false;
	}
	public void Pause(){
		accum = Elapsed();
		start = 0f;
		paused = true;
	}
	#endregion
}

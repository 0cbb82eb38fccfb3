/*
 * Counts down from countDownSeconds plus any bonus seconds, writes the remaining time as
 * minutes:seconds into the shared static STATICTimeLeft, swaps the box material and plays tick
 * sounds near the end. OnGUI does all the timing and sets timeUp when the count reads zero. Update
 * then sends TimeUp once to the object tagged Director, which Start finds. Bonus time from
 * AddOnSeconds goes into TEMPadditionalSeconds at once and is eased into additionalSeconds.
 */
using UnityEngine;

[System.Serializable]
public class CountdownTimer : MonoBehaviour{
	[System.NonSerialized]
	public static string STATICTimeLeft = "1:55";
	
	public GameObject directorOBJ;
	
	private bool canStartCountdown = true;
	private float startTime;
	private int restSeconds;
	private int roundedRestSeconds;
	private int displaySeconds;//屏幕上计算用的秒
	private int displayMinutes;//屏幕上计算用的分钟
	private int secondsChanged;//剩余秒改变
	public bool timeUp;
	public bool canSendFailedMsg = true;
	public Material[] boxMaterials;
	
	public int countDownSeconds = 60; 
	
	public float additionalSeconds; //关卡通关后奖励的时间 用来绘图用
	public int TEMPadditionalSeconds;//关卡通关后奖励的时间 实际加的那部分
	public Color TextColor1 = Color.white;
	public Color TextColor2 = Color.white;
	public Color TextColor3 = Color.white;
	public bool silent;
	
	public AudioClip[] sounds = new AudioClip[0];

	public virtual void  Awake (){
			
		startTime = Time.time; 
		renderer.material = boxMaterials[0];
		canSendFailedMsg = true;
	}
	
	 /// <summary>
	 /// Bonus seconds are refused once timeUp is set.
	 /// </summary>
	 public virtual void  AddOnSeconds ( int amountToAdd  ){ 
		if (timeUp == false){
			TEMPadditionalSeconds += amountToAdd;
		}
	}

	public virtual void OnGUI (){
		if (director.frozen == false){
			// additionalSeconds climbs 4 per second toward TEMPadditionalSeconds and is clamped so
			// it never overshoots, so a 3-second bonus counts in over about 0.75 s.
			if (additionalSeconds < TEMPadditionalSeconds) {
				additionalSeconds +=  4 * Time.deltaTime;
			}		
			if (additionalSeconds > TEMPadditionalSeconds) {
				additionalSeconds =  TEMPadditionalSeconds;
			}
			
			// The clock starts from the first OnGUI call made while director.frozen is false, not
			// from Awake.
			if (canStartCountdown){
				startTime = Time.time;
				canStartCountdown = false;
			}
		
			var timeNow = Time.time - startTime;
			// The int cast truncates: 60 seconds, 15.3 elapsed and 2 bonus give 46.7, which
			// becomes 46 and shows as 0:46.
			restSeconds = (int)(countDownSeconds - timeNow + additionalSeconds);
		
			if (restSeconds > 10){
				renderer.material = boxMaterials[0];
			}
			if (restSeconds == 10){
				renderer.material = boxMaterials[1];
			}
			if (restSeconds == 0 ){ //可在在ui里显示0 
				renderer.material = boxMaterials[1];		
				timeUp = true;
			}
			roundedRestSeconds = Mathf.CeilToInt(restSeconds);
			displaySeconds = (roundedRestSeconds % 60);
			displayMinutes = (roundedRestSeconds / 60);
			
			if (displaySeconds < 0) { displaySeconds = 0; } //不要再UI里显示-
			if (displayMinutes < 0) {displayMinutes = 0;}
			
			STATICTimeLeft = string.Format("{0:0}:{1:00}", displayMinutes, displaySeconds);
			
			// A tick plays once each time the displayed second changes: sounds[0] while 5 to 10
			// seconds remain, and sounds[1] from 4 down.
			if (displaySeconds != secondsChanged) {
				if (restSeconds < 11){
					if (restSeconds > 4){
						if (!silent){AudioSource.PlayClipAtPoint(sounds[0], transform.position, 8.0f);}
					}
					else {
						if (!silent){AudioSource.PlayClipAtPoint(sounds[1], transform.position, 0.35f);}
					}
				}
				secondsChanged = displaySeconds;
			}
		}
	}


	
	 public virtual void  Start (){
		directorOBJ = GameObject.FindWithTag("Director");
	}
	
	
	 public virtual void  Update (){
		if (timeUp == true){
			if (canSendFailedMsg == true ){
				directorOBJ.SendMessage("TimeUp", SendMessageOptions.DontRequireReceiver);
			}
			canSendFailedMsg = false;
		}
	}
	
	public virtual void Main (){
		
	}
}

using UnityEngine;

[System.Serializable]
public class SpriteSheetFrameAnim : MonoBehaviour 
{
	 
	public int framesWide = 1;			//Number of columns
	public int framesHigh = 1;			//Number of rows
	private float tileWidth=1;	//Size of each individual frame
	private float tileHeight=1;
	
	public _animDirection animDirection;
	
	public bool u;					//Which direction should UVs be controlled by our time offset (If we wanted to control by SIN function for example)
	public bool v;
	public float offset=0;
	public int frame;
	public float offsetU;
	public float offsetV;
 	
	public float frameDelay=1;
	private float INITframeDelay = 1;
	
	public bool visible;
	public bool loop=true;
	public float loopDelay;
	private float init_loopDelay;
	
	public int myState;
	
	public void Start() 
	{
		// Inspector values are kept so the frame timer can be reset to them.
		INITframeDelay = frameDelay;
		init_loopDelay = loopDelay;
		
		tileWidth=1.0f/framesWide;		//Use this to set the size of each frame, so you can have varying sizes
		tileHeight=1.0f/framesHigh;		
		// Scales the texture to show one tile; framesWide 4 gives tiles 0.25 wide.
		renderer.material.mainTextureScale = new Vector2(tileWidth,tileHeight);
	}
	
	public void Update() 
	{
		if(renderer.enabled == false)return;		//If we're not visible, do not need to do anythhing. 
		if(visible == false)return;					//That includes checking when we go off camera
		
		if(myState == 0){ //Check if we're playing
			if(frameDelay > 0){
				frameDelay -= 1 * Time.deltaTime;
			}else{
				// (int)animDirection - 1 is the step added per tick: 2 steps forward, 0 steps
				// back, 1 holds.
				frame += (int)animDirection - 1;
				frameDelay = INITframeDelay;
			}
			
			//Reposition if we go over the frame (handles backwards animations as well)
			if(frame > framesWide * framesHigh - 1 || frame < 0){
				// Running past either end hands over to state 1, which waits loopDelay and then
				// restarts if loop is set.
				myState ++; //Go to reset frame loop delay
			}else{
				if(frame < 0)frame = framesWide * framesHigh - 1;
				frame = frame % (framesWide * framesHigh);
				
				//Offset modulo 1 to handle overflows
				offset = offset % 1;
				
				// Column and row from the frame index; on a 4x2 sheet, frame 5 is U 0.25 and row
				// 1, so V 1-0.5-0.5 = 0.
				offsetU = frame % framesWide * tileWidth;
				offsetV = ((frame / framesWide) % framesHigh) * tileHeight;
				
				// Both flags step through the sheet by frame; a single flag scrolls by offset
				// instead.
				if(u == true && v == true)
					renderer.material.SetTextureOffset("_MainTex", new Vector2(offsetU,1-tileHeight-offsetV));
				else if(u == true)
					renderer.material.SetTextureOffset("_MainTex", new Vector2(offset,0));	//If U is true, control by U offset
				else if(v == true)
					renderer.material.SetTextureOffset("_MainTex", new Vector2(0,offset)); //else control by V offset
			}
		}else if(myState == 1){ //Check if we should reset the animation if looped
			//Check if we should reset the animation
			if(loopDelay > 0){
				loopDelay -= 1 * Time.deltaTime;
			}else if(loop){
				// Restarts at the end that matches the play direction.
				if(animDirection == _animDirection.forwards)
					frame = 0;
				else
					frame = framesWide * framesHigh - 1;
				// Later pauses between runs are random from 0.5 to 2 s; the inspector loopDelay
				// only covers the first one.
				loopDelay = Random.Range(0.5f, 2.0f);
				myState = 0;
			}
		}
	}
	
	public void OnBecameVisible() 
	{
		visible = true;
	}
	
	public void OnBecameInvisible() 
	{
		visible = false;
	}
}

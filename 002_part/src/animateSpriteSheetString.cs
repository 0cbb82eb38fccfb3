using UnityEngine;

[System.Serializable]
public class animateSpriteSheetString : MonoBehaviour 
{
	public float animTimer=1f;
	public float animSpeed=1f;
	public int[] animArray = new int[4];
	public int theAnimFrame;
	public int graphicToShow;
	
	public float originalSpeed;
	public bool returnToOriginalSpeed;
	 
	public int framesWide = 1;			//Number of columns
	public int framesHigh = 1;			//Number of rows
	private float tileWidth=1;	//Size of each individual frame
	private float tileHeight=1;
	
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
		originalSpeed = animSpeed;
		
		INITframeDelay = frameDelay;
		init_loopDelay = loopDelay;
		
		tileWidth=1.0f/framesWide;		//Use this to set the size of each frame, so you can have varying sizes
		tileHeight=1.0f/framesHigh;		
		renderer.material.mainTextureScale = new Vector2(tileWidth,tileHeight);
	}
	
	public void SetSpeed(float newSpeed)
	{
		animSpeed = newSpeed;
	}
	public void ReturnToOriginalSpeed()
	{
		returnToOriginalSpeed = true;
	}
	
	public void Update()
	{
		UpdateSpriteGraphics();
		
		// A speed set by SetSpeed eases back toward originalSpeed; the gap shrinks by roughly a
		// quarter per second. The flag is recomputed every frame, so ReturnToOriginalSpeed alone
		// does not decide it.
		if(animSpeed == originalSpeed)
			returnToOriginalSpeed = false;
		else
			returnToOriginalSpeed = true;
		if(returnToOriginalSpeed)
			animSpeed = Mathf.Lerp(animSpeed, originalSpeed, 0.25f * Time.deltaTime);
	}
	
	public void UpdateSpriteGraphics()
	{
		if(animTimer > 0){
			animTimer -= 1 * Time.deltaTime;
		}else{
			animTimer = animSpeed;
			// animArray lists sheet frames in play order and loops. The index advances before
			// reading, so animArray[1] is shown first.
			if(theAnimFrame < animArray.Length - 1){
				theAnimFrame ++;
			}else{
				theAnimFrame = 0;
			}
			
			graphicToShow = animArray[theAnimFrame];
			frame = graphicToShow;
				// Negative entries map to the last frame and larger ones wrap; 9 on a 2x4 sheet
				// shows frame 1.
				if(frame < 0)frame = framesWide * framesHigh - 1;
				frame = frame % (framesWide * framesHigh);
				
				//Offset modulo 1 to handle overflows
				offset = offset % 1;
				
				offsetU = frame % framesWide * tileWidth;
				offsetV = ((frame / framesWide) % framesHigh) * tileHeight;
				
					// Offsets only change on a tick, so the material's existing offset shows for
					// the first animTimer seconds.
					renderer.material.SetTextureOffset("_MainTex", new Vector2(offsetU,1-tileHeight-offsetV));
		}
	}
}

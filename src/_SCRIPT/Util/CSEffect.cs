using UnityEngine;

public class CSEffect : MonoBehaviour {
	
	//different mode for effect
    public enum Mode{none, MoveTo, RotateTo, ScaleTo};
    public Mode changeMode = Mode.none;
	
	//changed state
    public Vector3 startState;
    public Vector3 endState;
	
	//time for the change
    public float interval;
	
	//play loop
    public bool playLoop  = false;
	
	//unite coordinate for the particle
    public bool uniteCoordinate = false;
    public bool useWorldSpace   = false;
	
	//time for runing particles
    float runTime = 0;
	
	//direction for change
    Vector3 unitVector;
	
	//distance for change
    float unitValue;
	
	//current state
    Vector3 currentState;
	
	//change the state
    bool needChange = true;
	
    void Start ()
	{
	
        //calculate distance for changing per step
        unitVector = (endState - startState).normalized;
        // Distance per fixed step, e.g. distance 10, fixedDeltaTime 0.02 and interval 2 give 0.1.
        // interval must not be zero.
        unitValue  = Vector3.Distance(startState, endState) * Time.fixedDeltaTime / interval;
		
        //unite the coordinate type
        if(uniteCoordinate) UseWorldSpace(useWorldSpace);
		
        // Places the object at startState before the first step.
        InitState();
    }
	
    
	void FixedUpdate ()
	{
		
        //play loop
        if(playLoop && (int)(runTime*10) % (int)(interval*10) == 0 && !needChange) InitState();
		
        //change the state
        if(needChange)
		{
            // Snaps to endState once it is less than one step away, so the last step never
            // overshoots.
            if((currentState - endState).normalized != unitVector && Vector3.Distance(currentState, endState) < unitValue)
			{
                needChange   = false;
                currentState = endState;
            } 
			else 
			{ 
				//adjust distance for the change
				currentState += unitVector * unitValue; 
			}
			
            //different mode for the change
            if(changeMode == Mode.MoveTo)
			{
                if(useWorldSpace) transform.position      = currentState;
                else              transform.localPosition = currentState;
            }
			else if(changeMode == Mode.RotateTo)
			{
                if(useWorldSpace) transform.rotation      = Quaternion.Euler(currentState);
                else              transform.localRotation = Quaternion.Euler(currentState);
            }
			
        }
		
        //adjust run time
        runTime += Time.fixedDeltaTime;
    }
	
    public void UseWorldSpace(bool use)
	{
		 ParticleEmitter[] allEmitter = transform.GetComponentsInChildren<ParticleEmitter>();
		foreach(ParticleEmitter emitter in allEmitter)
		{
			emitter.useWorldSpace = use;
		}
      
    }
    
	
	/*just for the state MoveTo or RotateTo
	 * init the start state
	 */
	void InitState()
	{
		needChange   = true;
		currentState = startState;
		
		switch(changeMode)
		{
		case Mode.MoveTo:
			if(useWorldSpace)
                  transform.position = currentState;
            else
				  transform.localPosition = currentState;
			break;
			
		case Mode.RotateTo: 
			if (useWorldSpace) 
                  transform.rotation = Quaternion.Euler (currentState);
            else
				  transform.localRotation = Quaternion.Euler(currentState);
			break;
		// Scaling is left to iTween; needChange is cleared so FixedUpdate does no stepping.
		case Mode.ScaleTo:
			transform.localScale = startState;
			iTween.ScaleTo(gameObject,endState,interval);
			needChange = false;
			break;
		}
		 
	}
	
	Vector3 Direction(Vector3 vector1, Vector3 vector2)
	{
		Vector3 returnValue = new Vector3(0, 0, 0);
		
		return returnValue;
	}
}

/*
 * Moves toward Target plus Offset each frame, either snapping or easing axis by axis.
 */
using UnityEngine;

public class CSFollowPos : MonoBehaviour {
  public Transform Target;
   public float SmoothTime;
   public Vector3 Offset = new Vector3();   
   Vector3 SavePos = new Vector3();
  public bool NotFollowY;
	public float fYFactoer = 1;
  void Start () {
	
	}
	
	void Update () {
		    if (Target != null)
        {
            // When SmoothTime is zero the object snaps; otherwise each axis lerps with factor
            // adjustDeltaTime × SmoothTime.
            if (SmoothTime == 0)
            {
                transform.position = Target.position + Offset;
            }
            else
            {
				SavePos.x = Mathf.Lerp(transform.position.x,Target.position.x + Offset.x,CSNinja.adjustDeltaTime * SmoothTime);
				// The target y is scaled by fYFactoer before Offset is added; NotFollowY then
				// keeps the current y.
				SavePos.y = Mathf.Lerp(transform.position.y,Target.position.y * fYFactoer + Offset.y,CSNinja.adjustDeltaTime * SmoothTime);
				SavePos.z = Mathf.Lerp(transform.position.z,Target.position.z + Offset.z,CSNinja.adjustDeltaTime * SmoothTime);
				if(NotFollowY){
					SavePos.y = transform.position.y;
				}	
				
				transform.position = SavePos;
            }
        }
	}
}

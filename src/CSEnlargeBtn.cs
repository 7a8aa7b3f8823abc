/*
 * Springs the object's scale to one over half a second, ignoring time scale.
 */
using UnityEngine;

public class CSEnlargeBtn : MonoBehaviour {
	
	void Start () {
		iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.one, "time", 0.5f, "ignoretimescale", true, "easetype", iTween.EaseType.spring));
	}
}

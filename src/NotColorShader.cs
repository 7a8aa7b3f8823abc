/*
 * After ChangeToGrey, each frame raises the shader Factor on both materials by speed times the
 * adjusted delta time, stopping at 1. ChangeToColor sets both materials' Factor to 0.
 */
using UnityEngine;

public class CSNotColorShader : MonoBehaviour {

	public Material MatRender;

	public Material MatBg;

	public float factor=0.0f;

	public float speed=0.5f;

	private bool isChangeColor=false;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        
		if(isChangeColor)
		{
			if(factor<1.0f)
			{
				factor+=CSNinja.adjustDeltaTime*speed;
			}
			else
			{
				isChangeColor=false;
                factor = 1.0f;
			}
			MatRender.SetFloat("Factor", factor);
			MatBg.SetFloat("Factor", factor);
		}
	}
	
	void ChangeToColor()
	{
		MatRender.SetFloat("Factor", 0.0f);
		MatBg.SetFloat("Factor", 0.0f);
	}
	
	void ChangeToGrey()
	{
		isChangeColor=true;
	}
}

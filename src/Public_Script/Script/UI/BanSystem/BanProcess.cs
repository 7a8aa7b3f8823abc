/*
 * Stores a progress amount, clamped so that 1.5 becomes 1 and -0.2 becomes 0.
 */
using UnityEngine;

public class BanProcess : MonoBehaviour
{
	float f_Amount;
	
	//** 进度条：0到1
	public void SetAmount(float amount)
	{
		f_Amount = Mathf.Clamp01(amount);
	}
}

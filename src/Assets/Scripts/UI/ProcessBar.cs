/*
 * Only stores two public fractions, defaulting to the full range 0 to 1.
 */
using UnityEngine;

//** 滚动条：显示可见部分在整个列表中的起止位置（0到1）
public class ProcessBar : MonoBehaviour
{
	public float f_Start = 0f;
	public float f_End = 1f;
}

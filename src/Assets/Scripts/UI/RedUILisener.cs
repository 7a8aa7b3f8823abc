/*
 * Base class with empty virtual handlers, so a subclass overrides just the events it needs.
 */
using UnityEngine;

//** 接收RedUICamera的鼠标事件（需要有Collider）
public class RedUILisener : MonoBehaviour
{
	public virtual void OnRedMouseDown(Vector3 mousePosition)
	{
	}
	
	public virtual void OnRedMouseUp(Vector3 mousePosition)
	{
	}
	
	public virtual void OnRedMouseMove(Vector3 mousePosition)
	{
	}
}

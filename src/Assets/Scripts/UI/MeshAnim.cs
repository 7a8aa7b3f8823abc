/*
 * Stores a vertex order from Init and four clip bounds from SetClip, as given and unchecked; the
 * defaults 0, 1, 1, 0 leave the whole mesh shown.
 */
using UnityEngine;

namespace ForMiniItween
{
	//** 网格裁剪：按左、右、上、下（0到1）只显示物体网格的一部分
	public class MeshAnim : MonoBehaviour
	{
		//四个顶点的排列方式（左下、右下、左上、右上）
		public static int[] vertexIndexType_2 = new int[] { 0, 1, 2, 3 };
		
		int[] vertexIndex;
		float f_Left = 0f;
		float f_Right = 1f;
		float f_Up = 1f;
		float f_Down = 0f;
		
		public void Init(int[] vertexType)
		{
			vertexIndex = vertexType;
		}
		
		public void SetClip(float left, float right, float up, float down)
		{
			f_Left = left;
			f_Right = right;
			f_Up = up;
			f_Down = down;
		}
	}
}

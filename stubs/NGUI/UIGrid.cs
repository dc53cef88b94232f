// Stand-in for NGUI's UIGrid: Reposition lays its active children out in one column, in name order.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public float cellHeight = 200.0f;

	public void Reposition()
	{
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < transform.childCount; ++i)
		{
			Transform t = transform.GetChild(i);
			if (t.gameObject.activeSelf)
			{
				list.Add(t);
			}
		}

		// 名前順(序数比較)
		list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));

		for (int i = 0; i < list.Count; ++i)
		{
			list[i].localPosition = new Vector3(0.0f, -i * cellHeight, 0.0f);
		}
	}
}

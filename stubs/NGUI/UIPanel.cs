// Stand-in for NGUI's UIPanel: holds the clipping rectangle of a scroll panel (x, y centre; z, w size).
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public Vector4 clipRange;
}

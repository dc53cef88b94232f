// Stand-in for NGUI's SpringPanel: while enabled, eases its panel's localPosition to target, then disables itself.
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
	public Vector3 target = Vector3.zero;
	public float strength = 8.0f;

	void Update()
	{
		Vector3 pos = transform.localPosition;
		float fRate = Mathf.Clamp(strength * Time.deltaTime, 0.0f, 1.0f);
		pos = pos + (target - pos) * fRate;

		// 十分近づいたら到着
		if (Mathf.Abs(target.x - pos.x) < 0.01f
			&& Mathf.Abs(target.y - pos.y) < 0.01f
			&& Mathf.Abs(target.z - pos.z) < 0.01f)
		{
			transform.localPosition = target;
			enabled = false;
		}
		else
		{
			transform.localPosition = pos;
		}
	}
}

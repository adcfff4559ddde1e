// Stand-in for iTween (tweening library): moveTo and scaleTo as the game calls them. Each call adds
// a component to the target that waits its delay, moves or scales it in a straight line over its
// time (at once for 0), then removes itself.
using UnityEngine;

public class iTween : MonoBehaviour {
	float m_Time, m_Elapsed;
	bool m_Scale, m_Started;
	Vector3 m_From, m_To;

	public static void moveTo(GameObject target, float time, float delay, Vector3 position) {
		Add(target, time, delay, position, false);
	}

	public static void scaleTo(GameObject target, float time, float delay, Vector3 scale) {
		Add(target, time, delay, scale, true);
	}

	static void Add(GameObject target, float time, float delay, Vector3 to, bool scale) {
		iTween tween = target.AddComponent<iTween>();
		tween.m_Time = time;
		tween.m_Elapsed = -delay;
		tween.m_To = to;
		tween.m_Scale = scale;
	}

	void Update() {
		m_Elapsed += Time.deltaTime;
		if (m_Elapsed < 0) {
			return;
		}
		if (!m_Started) {
			m_Started = true;
			m_From = m_Scale ? transform.localScale : transform.position;
		}
		float t = m_Time <= 0 ? 1 : System.Math.Min(1, m_Elapsed / m_Time);
		Vector3 v = m_From + (m_To - m_From) * t;
		if (m_Scale) {
			transform.localScale = v;
		} else {
			transform.position = v;
		}
		if (t >= 1) {
			Destroy(this);
		}
	}
}

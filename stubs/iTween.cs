// Stand-in for the iTween tweening library: each call adds a tween to the object that moves its
// scale, position or rotation to the target, linearly over the given seconds as frames pass
// (0 seconds: at once). A newer tween of the same kind on an object replaces the older one.
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour {
	enum Kind { Scale, Move, Rotate }

	Kind kind;
	Vector3 from, to;
	float seconds, elapsed;

	public static void ScaleTo(GameObject target, Vector3 scale, float time) {
		Add(target, Kind.Scale, target.transform.localScale, scale, time);
	}

	/// <summary>Starts at the given scale and returns to the object's own.</summary>
	public static void ScaleFrom(GameObject target, Vector3 scale, float time) {
		Add(target, Kind.Scale, scale, target.transform.localScale, time);
	}

	public static void MoveTo(GameObject target, Vector3 position, float time) {
		Add(target, Kind.Move, target.transform.position, position, time);
	}

	public static void RotateTo(GameObject target, Vector3 rotation, float time) {
		Add(target, Kind.Rotate, target.transform.rotation.eulerAngles, rotation, time);
	}

	static void Add(GameObject target, Kind kind, Vector3 from, Vector3 to, float time) {
		foreach (var older in target.GetComponents<iTween>().Where(t => t.kind == kind)) older.enabled = false;
		var tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.from = from;
		tween.to = to;
		tween.seconds = time;
		tween.Apply(time > 0 ? 0 : 1);
		tween.enabled = time > 0;
	}

	void Update() {
		elapsed += Time.deltaTime;
		Apply(System.Math.Min(1, elapsed / seconds));
		if (elapsed >= seconds) enabled = false;
	}

	void Apply(float f) {
		var value = from + (to - from) * f;
		if (kind == Kind.Scale) transform.localScale = value;
		else if (kind == Kind.Move) transform.position = value;
		else transform.rotation = new Quaternion { eulerAngles = value };
	}
}

// Replacement for the NGUI widgets the scripts use: plain components that hold their state, with
// button clicks, event delegates, grid layout and tweens that run on the engine's frame steps.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class UILabel : MonoBehaviour {
	public string text = "";
	public Color color = Color.white;
}

public class UIInput : MonoBehaviour {
	public string value = "";
}

public class UISlider : MonoBehaviour {
	public float value;
}

public class UITexture : MonoBehaviour {
	public int depth;
	public float alpha = 1;
}

/// <summary>Runs a method of its target by name; parameters get their default values.</summary>
public class EventDelegate {
	readonly MonoBehaviour target;
	readonly string methodName;

	public EventDelegate(MonoBehaviour target, string methodName) {
		this.target = target;
		this.methodName = methodName;
	}

	public void Execute() {
		MethodInfo m = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		m.Invoke(target, m.GetParameters().Select(p => p.ParameterType.IsValueType ? System.Activator.CreateInstance(p.ParameterType) : null).ToArray());
	}

	public static void Execute(List<EventDelegate> list) {
		foreach (EventDelegate d in list.ToArray()) d.Execute();
	}
}

public class UIButton : MonoBehaviour {
	public static UIButton current;
	public bool isEnabled = true;
	public List<EventDelegate> onClick = new List<EventDelegate>();

	/// <summary>A disabled button takes no click.</summary>
	void OnClick() {
		if (!isEnabled) return;
		current = this;
		EventDelegate.Execute(onClick);
		current = null;
	}
}

public class UIGrid : MonoBehaviour {
	public float cellWidth = 200;
	public float cellHeight = 200;

	/// <summary>Lays the children out top to bottom, one cell each.</summary>
	public void Reposition() {
		for (int i = 0; i < transform.childCount; i++)
			transform.GetChild(i).localPosition = new Vector3(0, -i * cellHeight, 0);
	}
}

public static class NGUITools {
	/// <summary>An instance of the prefab under the parent.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab) {
		GameObject child = Object.Instantiate(prefab);
		child.transform.parent = parent.transform;
		child.transform.localPosition = Vector3.zero;
		child.transform.localRotation = Quaternion.identity;
		child.transform.localScale = Vector3.one;
		child.layer = parent.layer;
		return child;
	}

	/// <summary>Detaches, then destroys.</summary>
	public static void Destroy(Object obj) {
		var go = obj as GameObject;
		if (go != null) go.transform.parent = null;
		Object.Destroy(obj);
	}

	/// <summary>Both ends included.</summary>
	public static int RandomRange(int min, int max) { return Random.Range(min, max + 1); }
}

/// <summary>Moves its factor from 0 to 1 (forward) or back over duration seconds of frames; when it
/// gets there it stops, sets current and runs onFinished.</summary>
public class UITweener : MonoBehaviour {
	public static UITweener current;
	public float duration = 1;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	public float tweenFactor;
	public int direction = 1;

	void Update() {
		tweenFactor = Mathf.Clamp01(tweenFactor + direction * Time.deltaTime / duration);
		if (tweenFactor == (direction > 0 ? 1 : 0)) {
			enabled = false;
			current = this;
			EventDelegate.Execute(onFinished);
			current = null;
		}
	}

	public void ResetToBeginning() { tweenFactor = direction > 0 ? 0 : 1; }
	public void PlayForward() { direction = 1; enabled = true; }
	public void Toggle() { direction = -direction; enabled = true; }
}

public class TweenAlpha : UITweener {}
public class TweenRotation : UITweener {}

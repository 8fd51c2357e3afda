// Replacement for the iTween tweening library, written from its callers in src/: each call adds
// an iTween component to the target, which the engine runs every frame and which ends with its
// object. A new tween of the same kind on the same object replaces the one running.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeOutSine }

	string kind;
	Vector3 from, to;
	float time, elapsed;
	EaseType easeType;
	string onUpdate;

	public static void MoveBy(GameObject target, Vector3 amount, float time)
	{
		iTween tween = Add(target, "MoveBy", time, target.transform.position);
		tween.to = tween.from + amount;
	}

	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		Add(target, "MoveTo", time, target.transform.position).to = position;
	}

	public static void ScaleTo(GameObject target, Vector3 scale, float time)
	{
		Add(target, "ScaleTo", time, target.transform.localScale).to = scale;
	}

	public static void PunchScale(GameObject target, Vector3 amount, float time)
	{
		Add(target, "PunchScale", time, target.transform.localScale).to = amount;
	}

	public static void ShakePosition(GameObject target, Vector3 amount, float time)
	{
		Add(target, "ShakePosition", time, target.transform.position).to = amount;
	}

	public static void ValueTo(GameObject target, Hashtable args)
	{
		iTween tween = Add(target, "ValueTo", System.Convert.ToSingle(args["time"]), new Vector3(System.Convert.ToSingle(args["from"]), 0, 0));
		tween.to = new Vector3(System.Convert.ToSingle(args["to"]), 0, 0);
		tween.onUpdate = (string)args["onUpdate"];
		if (args.ContainsKey("easeType"))
			tween.easeType = (EaseType)args["easeType"];
	}

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	static iTween Add(GameObject target, string kind, float time, Vector3 from)
	{
		foreach (iTween running in target.GetComponentsInChildren<iTween>())
			if (running.gameObject == target && running.kind == kind && running.enabled)
			{
				// A punch or shake that is cut short still comes back to where the first one started.
				if (kind == "PunchScale" || kind == "ShakePosition")
					from = running.from;
				running.enabled = false;
				Destroy(running);
			}
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.time = time;
		tween.from = from;
		return tween;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float t = time > 0 ? System.Math.Min(1, elapsed / time) : 1;
		if (easeType == EaseType.easeOutSine)
			t = System.MathF.Sin(t * System.MathF.PI / 2);
		float fade = 1 - t;
		switch (kind)
		{
		case "MoveBy":
		case "MoveTo":
			transform.position = Vector3.Lerp(from, to, t);
			break;
		case "ScaleTo":
			transform.localScale = Vector3.Lerp(from, to, t);
			break;
		case "PunchScale":
			transform.localScale = from + to * (System.MathF.Sin(t * System.MathF.PI * 4) * fade);
			break;
		case "ShakePosition":
			transform.position = from + new Vector3(Random.Range(-to.x, to.x), Random.Range(-to.y, to.y), Random.Range(-to.z, to.z)) * fade;
			break;
		case "ValueTo":
			gameObject.SendMessage(onUpdate, from.x + (to.x - from.x) * t);
			break;
		}
		if (elapsed >= time)
			Destroy(this);
	}
}

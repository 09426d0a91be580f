// Stand-in for the iTween library: Hash, MoveBy and RotateBy, doing the work for real. The object
// moves or turns by the amounts over "time" seconds (1 by default) after "delay", with the named
// ease, going back and forth when "loopType" is "pingPong".
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public Hashtable args;
	public Vector3 from, by;
	public bool rotate;
	public float begin;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for(int i = 0; i < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveBy(GameObject target, Hashtable args) { Launch(target, args, false, 1); }

	// RotateBy's amounts are whole turns.
	public static void RotateBy(GameObject target, Hashtable args) { Launch(target, args, true, 360); }

	static void Launch(GameObject target, Hashtable args, bool rotate, float unit)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.args = args;
		tween.rotate = rotate;
		tween.from = rotate ? target.transform.eulerAngles : target.transform.position;
		tween.by = new Vector3(Get(args, "x", 0), Get(args, "y", 0), Get(args, "z", 0)) * unit;
		tween.begin = Time.time + Get(args, "delay", 0);
	}

	static float Get(Hashtable args, string key, float otherwise)
	{
		return args.ContainsKey(key) ? System.Convert.ToSingle(args[key]) : otherwise;
	}

	void Update()
	{
		float t = (Time.time - begin) / Get(args, "time", 1);
		if(t < 0)
			return;
		if((string)args["loopType"] == "pingPong")
			t = t % 2 > 1 ? 2 - t % 2 : t % 2;
		else if(t > 1)
			t = 1;
		Vector3 v = from + by * Ease((string)args["easeType"], t);
		if(rotate)
			transform.eulerAngles = v;
		else
			transform.position = v;
	}

	/// <summary>
	/// The eases the project names; any other is linear.
	/// </summary>
	static float Ease(string type, float t)
	{
		double s = 1.70158 * 1.525, u = 2 * t;
		if(type == "easeInOutExpo")
			return t <= 0 ? 0 : t >= 1 ? 1 : (float)(u < 1 ? System.Math.Pow(2, 10 * (u - 1)) / 2 : 1 - System.Math.Pow(2, -10 * (u - 1)) / 2);
		if(type == "easeInOutBack")
			return (float)(u < 1 ? u * u * ((s + 1) * u - s) / 2 : ((u - 2) * (u - 2) * ((s + 1) * (u - 2) + s) + 2) / 2);
		return t;
	}
}

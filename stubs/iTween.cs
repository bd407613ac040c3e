// A small working replacement for iTween: MoveBy moves an object's position by the hash's x, y and z
// at once; the easing and the tween over time are not reproduced.
using System;
using System.Collections;
using UnityEngine;

public class iTween
{
	public static Hashtable Hash (params object[] args)
	{
		var hash = new Hashtable ();
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash [args [i]] = args [i + 1];
		return hash;
	}

	public static void MoveBy (GameObject target, Hashtable args)
	{
		var position = target.transform.position;
		position.x += Amount (args, "x");
		position.y += Amount (args, "y");
		position.z += Amount (args, "z");
		target.transform.position = position;
	}

	static float Amount (Hashtable args, string axis)
	{
		return args.ContainsKey (axis) ? Convert.ToSingle (args [axis]) : 0;
	}
}

/*
 * Tweens this object 5 units left or right along x with spring easing, once per call.
 */
using UnityEngine;

public class CameraMove : MonoBehaviour {

	public void MoveLeft()
	{
		iTween.MoveBy (this.gameObject, iTween.Hash("x", -5, "easeType", "spring", "loopType", "none"));
	}
	public void MoveRight()
	{

		iTween.MoveBy (this.gameObject, iTween.Hash("x", 5, "easeType", "spring", "loopType", "none"));
	}
}

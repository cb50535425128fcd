/*
 * Spins the object about its up axis at RotateSpeed degrees per second while iTween ping-pongs its
 * first grandchild's local y every half second.
 */
using UnityEngine;

public class GuangZhuActionEffect : MonoBehaviour {
    public float RotateSpeed = 100;
	void Start () {
        iTween.MoveTo(this.transform.GetChild(0).GetChild(0).gameObject, iTween.Hash("y", 0.1f, "time", 0.5f, "easeType", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong,"islocal",true));
    }

	void Update () {
        this.transform.Rotate(Vector3.up,RotateSpeed * Time.deltaTime);
	}
}

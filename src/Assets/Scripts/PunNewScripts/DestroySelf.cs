/*
 * Counts DestroyTime down per frame, destroying its GameObject at zero.
 */
using UnityEngine;

public class DestroySelf : MonoBehaviour {
	public float DestroyTime = 1.0f;
	void Update () {
		DestroyTime -= Time.deltaTime;
		if (DestroyTime <= 0) {
			Destroy (this.gameObject);	
		}
	}
}

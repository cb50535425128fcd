/*
 * Each physics step, pushes the locally owned player's Rigidbody horizontally toward the object
 * tagged MouseTag and turns it about Y to face that object. Copies not owned by this client
 * disable themselves in Start.
 */
using UnityEngine;

public class ActionOfSelfPlayerNoAiMove : MonoBehaviour {
	public float AcSpeed = 2;
	public float MaxSpeed = 12;
	Transform m_target;
	Rigidbody m_selfRigidbody;
	Animator m_animator;
	bool m_isMine = false;

	void Start () {
		m_isMine = this.GetComponent<PhotonView>().isMine;
		if (!m_isMine) {
			this.enabled = false;	
			return;
		}
		if (m_target == null) {
            m_target = GameObject.FindGameObjectWithTag ("MouseTag").transform;
        }
		if (m_animator == null) {
			m_animator = this.GetComponentInChildren<Animator> ();
		}
		m_selfRigidbody = this.GetComponent<Rigidbody> ();
	}

	void FixedUpdate () {
		if (!m_isMine) {
			return;
		}
		MoveManager ();
	}

	void MoveManager(){
		// Within 0.15 units of the target, no force or turn is applied.
		if (Vector3.Distance (m_target.position, this.transform.position) <= 0.15f) {
			return;	
		}
		Vector3 targetPos = new Vector3 (m_target.position.x, this.transform.position.y, m_target.position.z);
		Vector3 moveDir = (targetPos - this.transform.position).normalized;

		// At or above MaxSpeed, the force mode is used, which is scaled by mass, instead of the
		// mass-independent acceleration.
		if (m_selfRigidbody.velocity.magnitude >= MaxSpeed) {
			m_selfRigidbody.AddForce (moveDir * MaxSpeed,ForceMode.Force);
		} else {
			m_selfRigidbody.AddForce (moveDir * AcSpeed,ForceMode.Acceleration);
		}
		RotateToTarget ();
	}

	void RotateToTarget(){
		Vector3 before = this.transform.eulerAngles;
        this.transform.LookAt(m_target);
		Vector3 after = this.transform.eulerAngles;
        // Keeping the old X and Z angles drops any tilt from LookAt and leaves only the change in
        // heading.
        this.transform.eulerAngles = new Vector3(before.x, after.y, before.z);
	}

	
}

using UnityEngine;



public class EyeTargetMover : MonoBehaviour
{
    /// <summary>
    ///   A layer mask that is used to define the ground in 3D levels.
    /// </summary>
	public LayerMask mask;

    /// <summary>
    ///   The target that will be moved along the ground.
    /// </summary>
	public Transform target;

    /// <summary>
    ///   boolean that determines if the target will be moved only when double clicking with the mouse, 
    ///   or if it will be updated all the time. Default is false.
    /// </summary>
	public bool onlyOnDoubleClick = false;

    /// <summary>
    ///   A boolean that determines if we make a 2D target or a 3D target. Default is false.
    /// </summary>
	public bool use2D = false;

	private Camera cam;


	public void Start()
	{
		this.cam = Camera.main;
		this.useGUILayout = false;
	}

	/// <summary>
	/// Updates the target position on a double click.
	/// </summary>
	public void OnGUI()
	{
		if (this.onlyOnDoubleClick && this.cam != null && Event.current.type == EventType.MouseDown && Event.current.clickCount == 2)
		{
			this.UpdateTargetPosition();
		}
	}

	/// <summary>
	/// Updates the target position every frame if onlyOnDoubleClick is false.
	/// </summary>
	private void Update()
	{
		if(this.cam == null)
		{
			this.cam = Camera.main;
		}
		if (this.onlyOnDoubleClick == false && this.cam != null)
		{
			this.UpdateTargetPosition();
		}
	}

	/// <summary>
	/// Updates the target position when called (double click, or automatic).
	/// </summary>
	public void UpdateTargetPosition()
	{
		Vector3 newTargetPos = Vector3.zero;
		bool doTargetUpdate = false;
		if(this.use2D)
		{
			newTargetPos = this.cam.ScreenToWorldPoint(Input.mousePosition);
			newTargetPos.z = 0;
			doTargetUpdate = true;
		}else
		{
			RaycastHit hitInfo;
			Ray ray = new Ray(this.cam.transform.position, this.cam.transform.forward);
			if(Physics.Raycast(ray, out hitInfo, float.PositiveInfinity, this.mask))
			{
				newTargetPos = hitInfo.point + new Vector3(0.0f, 0.01f, 0.0f);			//look ahead pos
				doTargetUpdate = true;
			}
		}	
		if(doTargetUpdate && newTargetPos != this.target.position)
		{
			this.target.position = newTargetPos;
		}
	}

}

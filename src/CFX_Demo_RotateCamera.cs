using UnityEngine;

//Rotates the camera around a center point

public class CFX_Demo_RotateCamera : MonoBehaviour
{
	public float speed = 30;
    public Transform rotationCenter;
		
	/// <summary>
	/// Static, so one flag pauses or resumes every rotating camera at once.
	/// </summary>
	public static bool rotating = true;
	
	void Update ()
	{
		if (rotating)
        {
            // rotationCenter must be assigned for this to run.
            transform.RotateAround(rotationCenter.position, Vector3.up, speed * Time.deltaTime);
		}
	}
}

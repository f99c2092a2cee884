using UnityEngine;

//Simple Script for moving objects. Its used for "fake" objects, for example: foam after a shot

public class CFX_Demo_Translate : MonoBehaviour
{
	public float speed = 30;
	public Vector3 rotation = Vector3.forward;
	public Vector3 axis = Vector3.forward;
	public bool gravity = false;
		
	Vector3 dir;
	
	void Start ()
	{
		dir = new Vector3(Random.Range(0.0f, 360.0f), Random.Range(0.0f, 360.0f), Random.Range(0.0f, 360.0f));
		// A zero component in rotation keeps that axis at 0 degrees instead of a random angle.
		dir.Scale(rotation);
		transform.localEulerAngles = dir;
	}
	
	void Update ()
	{
        // Moves along axis in local space, so the random start rotation sets the world direction.
        transform.Translate(axis * speed * Time.deltaTime, Space.Self);
	}
}

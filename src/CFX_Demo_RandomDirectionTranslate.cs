using UnityEngine;

//Simple Script for moving objects forward in a random direction. Its used for "fake" objects, for example: foam after a shot

public class CFX_Demo_RandomDirectionTranslate : MonoBehaviour
{
	public float speed = 30;
	public Vector3 baseDir = Vector3.zero;
	public Vector3 axis = Vector3.forward;
	public bool gravity = false;

	Vector3 dir;
	void Start ()
	{
		// Normalized first, so axis then masks or weights each component and baseDir offsets the
		// result.
		dir = new Vector3(Random.Range(0.0f, 360.0f), Random.Range(0.0f, 360.0f), Random.Range(0.0f, 360.0f)).normalized;
		dir.Scale(axis);
		dir += baseDir;
	}
	
	void Update ()
	{
		transform.Translate(dir * speed * Time.deltaTime);
		// Adds the same gravity step every frame, so this motion never speeds up over time.
		if(gravity) transform.Translate(Physics.gravity * Time.deltaTime);
	}
}

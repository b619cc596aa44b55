/*
 * Gives the object a random starting yaw, then spins it about Y at a random speed between the
 * limits, in degrees per second, in either direction with even odds.
 */
using UnityEngine;

public class ObjectRotator : MonoBehaviour
{

    Quaternion Rotate_Around;
    float RotationSpeed;
    public float MaxInitialRotate = 360;
    public float MaxRotationSpeed = 10;
    public float MinRotationSpeed = 3;
    // Use this for initialization
    void Start ()
    {
        transform.Rotate(0, (Random.Range(0, MaxInitialRotate)), 0);
        RotationSpeed = Random.Range(MinRotationSpeed, MaxRotationSpeed);
        if(Random.Range(0,2)==0)
            RotationSpeed *= -1;
	}
	
	// Update is called once per frame
	void FixedUpdate ()
    {
        transform.Rotate(0, (RotationSpeed * Time.deltaTime), 0);
	}

    void Update()
    {

    }
}

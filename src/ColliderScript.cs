using UnityEngine;

public class ColliderScript : MonoBehaviour
{
    public GameObject hit;

    // Use this for initialization
    void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    /// <summary>
    /// Stores whatever object touched last; nothing clears it.
    /// </summary>
    void OnCollisionEnter(Collision other)
    {
        hit = other.gameObject;
    }
}

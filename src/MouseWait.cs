/*
 * Waits for a left click after game over, then restarts: it clears the crystal lights, starts the
 * countdown, zeroes the score and queues a new sequence.
 */
using UnityEngine;

public class MouseWait : MonoBehaviour
{

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        if(Input.GetMouseButtonDown(0))
        {
            GetComponent<SequenceFlasher>().ResetCrystals();
            GetComponent<StartDelay>().enabled = true;
            // OrderRandomized adds one before use, so the new game opens with a two-crystal
            // sequence.
            GetComponent<OrderRandomized>().RandomizeLen = 1;
            GetComponent<OrderRandomized>().Randomize = true;
            GetComponent<SequenceChecker>().Reset();
            GameObject.FindGameObjectWithTag("GameOver").GetComponent<UnityEngine.UI.Text>().enabled = false;
            GameObject.FindGameObjectWithTag("LevelTimer").GetComponent<ScoreCounter>().Score = 0;
            this.enabled = false;
        }
	}
}

using UnityEngine;

public class StartDelay : MonoBehaviour
{
    public float TimeDelay = 3;
    LevelTimer levTimer;
    SequenceFlasher seqflash;
    float setDelay;

	// Use this for initialization
	void Start ()
    {
        seqflash = GetComponent<SequenceFlasher>();
        levTimer = GameObject.FindGameObjectWithTag("LevelTimer").GetComponent<LevelTimer>();
        setDelay = TimeDelay;
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Counts down seconds before the first playback of a new game.
        TimeDelay -= (Time.deltaTime);
        if (TimeDelay <= 0)
        {
            seqflash.enabled = true;
            levTimer.enabled = true;
            this.enabled = false;
            // Restored so the next restart waits the same delay.
            TimeDelay = setDelay;
        }
	}
}

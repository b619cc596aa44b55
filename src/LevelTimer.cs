/*
 * Drains a UI bar whose width is the remaining time. On expiry it shows the game-over text, turns
 * the crystals off, stops the sequence checker and hands input to MouseWait.
 */
using UnityEngine;

public class LevelTimer : MonoBehaviour
{

    public GameObject TimeBar;

    public float TimeLeft = 980;
    public float SetTime = 30;
    private float TimeScale = 0.1f;

	// Use this for initialization
	void Start ()
    {
        TimeBar = GameObject.FindGameObjectWithTag("TimeBar");
        // Width lost per second: 980 / 30 ≈ 32.7, so a full bar empties in SetTime seconds.
        TimeScale = TimeLeft/SetTime;
	}
	
	// Update is called once per frame
	void Update ()
    {
        TimeLeft -= ((Time.deltaTime)*TimeScale);

        if(TimeLeft < 0)
        {
            TimeLeft = 0;

            GameObject.FindGameObjectWithTag("GameOver").GetComponent<UnityEngine.UI.Text>().enabled = true;    
            GameObject.FindGameObjectWithTag("CrystalControl").GetComponent<SequenceFlasher>().DeHilightCrystals();
            GameObject.FindGameObjectWithTag("CrystalControl").GetComponent<SequenceChecker>().enabled = false;
            GameObject.FindGameObjectWithTag("CrystalControl").GetComponent<MouseWait>().enabled = true;
            // Refilled before disabling so the next game starts with a full bar.
            TimeLeft = 980;
            this.enabled = false;
        }

        // 980 ~ max 30 sec
        TimeBar.GetComponent<RectTransform>().sizeDelta = 
                                        new Vector2(TimeLeft, 17);
	}

    public void Reset()
    {
        TimeLeft = 980;
        TimeBar.GetComponent<RectTransform>().sizeDelta =
                                        new Vector2(TimeLeft, 17);
    }

    public void RemoveTime(float rem_time)
    {
        // Takes away rem_time seconds' worth of width; a miss passes 1, which costs about 32.7.
        TimeLeft -= TimeScale * rem_time;
    }
}

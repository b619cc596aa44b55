using UnityEngine;

public class ScoreCounter : MonoBehaviour
{
    public UnityEngine.UI.Text scoreboard;
    public int Score;

	// Use this for initialization
	void Start ()
    {
        scoreboard = GetComponentInChildren<UnityEngine.UI.Text>();
    }
	
	// Update is called once per frame
	void Update ()
    {
        // Rewritten every frame so direct writes to Score from other scripts show up.
        scoreboard.text = "Score: " + Score;
	}
}

/*
 * Scores the player's clicks against the flashed sequence. A click within target_trigger_distance
 * of the current target crystal lights it, adds 100 points and advances; a miss plays HitFail and
 * drains the level timer. Once every step is hit, all crystals show red for EndTimeoutTime
 * seconds, then control returns to SequenceFlasher with a longer sequence requested. Reset, which
 * MouseWait calls on restart, clears next_crystal_index and TargetCrystal.
 */
using UnityEngine;

public class SequenceChecker : MonoBehaviour
{
    public OrderRandomized OrderRand;
    public Create_Crystals CrystalDB;
    public SequenceFlasher CrystalFlasher;

    public Material SwapMaterial;

    public int next_crystal_index = 0;
    private Transform next_crystal_position;

    public float target_trigger_distance = 0.5f;
    public float distance_to_target;
    public AudioSource HitOK;
    public AudioSource HitFail;

    public float TimeoutTime;
    public float EndTimeoutTime = 2;
    public bool TimeoutOngoing;

    GameObject MousePointer;
    GameObject TargetCrystal;

    ScoreCounter ScoreDisp;
    LevelTimer LevelTime;

    public Material[] MaterialList;

    // Use this for initialization
    void Start ()
    {
        OrderRand = GetComponent<OrderRandomized>();
        CrystalDB = GetComponent<Create_Crystals>();
        CrystalFlasher = GetComponent<SequenceFlasher>();

        ScoreDisp = GameObject.FindGameObjectWithTag("LevelTimer").GetComponent<ScoreCounter>();

        LevelTime = GameObject.FindGameObjectWithTag("LevelTimer").GetComponent<LevelTimer>();

        MousePointer = GameObject.FindGameObjectWithTag("MousePointer");

        if (!MousePointer)
        {
            Debug.LogError("No mouse pointer");
        }
    }

    void Update ()
    {
        if (TimeoutOngoing == false)
        {
            // Re-enabled every frame outside the pause, which is how the timer resumes once the
            // flasher hands control here.
            LevelTime.enabled = true;

            if ( !TargetCrystal )
            { 
                // Picked lazily after Reset or the end of a round clears it, so the first target
                // follows the current RandomizeList.
                TargetCrystal = CrystalDB.crystal_list[OrderRand.RandomizeList[next_crystal_index]];
            }

            if (next_crystal_index < OrderRand.RandomizeLen)
            {
                if (Input.GetMouseButtonDown(0))
                {
                    // compute distance to target position
                    distance_to_target = (MousePointer.transform.position -
                                          TargetCrystal.transform.position).magnitude;

                    // Measured from the pointer object's world position; e.g. 0.4 from the crystal
                    // counts as a hit against the default 0.5.
                    if (distance_to_target < target_trigger_distance)
                    {
                        // Switch on light
                        TargetCrystal.GetComponentInChildren<Light>().color = new Color(1,0,0,1);
                        TargetCrystal.GetComponentInChildren<Light>().intensity = 1.0f;
                        // Switch on glass
                        TargetCrystal.GetComponentInChildren<MeshRenderer>().materials = MaterialList;
                        next_crystal_index++;
                        // This guard stops reads past the sequence; after the last hit, the else
                        // branch below ends the round on the next frame.
                        if (next_crystal_index < OrderRand.RandomizeLen)
                            TargetCrystal = CrystalDB.crystal_list[OrderRand.RandomizeList[next_crystal_index]];
                        ScoreDisp.Score = ScoreDisp.Score + 100;
                        HitOK.Play();
                    }
                    else
                    {
                        HitFail.Play();
                        LevelTime.RemoveTime(1);
                    }
                }
            }
            else
            {
                TimeoutOngoing = true;
                TimeoutTime = EndTimeoutTime;
                // Play winning sequence
                LevelTime.enabled = false;
                GetComponent<SequenceFlasher>().HilightCrystals();
            }
        }
        else
        {
            // Counts down the end-of-round pause while the red highlight shows.
            if (TimeoutTime > 0)
            {
                TimeoutTime -= Time.deltaTime;
            }
            else
            {
                this.enabled = false;
                CrystalFlasher.enabled = true;
                // The flasher clears the red lights on its next FixedUpdate, before the replay.
                CrystalFlasher.CrystalReset = true;
                next_crystal_index = 0;
                TimeoutOngoing = false;
                OrderRand.Randomize = true;
                TargetCrystal = null;
                // Kept off so the full bar does not drain during playback; the branch above turns
                // it back on once the flasher finishes.
                LevelTime.enabled = false;
                LevelTime.Reset();
            }

        }
    }

    public void Reset()
    {
        next_crystal_index = 0;
        TargetCrystal = null;
    }
}

/*
 * Spawns two concentric rings of Crystal copies around the vertical axis at height 0.25, an outer
 * ring at radius 0.75 and an inner ring at 0.35, and stores them in crystal_list with the outer
 * ring first. Other scripts pick crystals from crystal_list by index, so they rely on its order
 * and on its length of twice max_crystals.
 */
using UnityEngine;

public class Create_Crystals : MonoBehaviour
{
    public GameObject Crystal;

    public GameObject[] crystal_list;
    public bool CrystalPlacementDone;

    public int max_crystals = 10;
    /// <summary>
    /// Degrees between neighbours; with the defaults 10 × 36 = 360, so each ring closes exactly.
    /// </summary>
    public float angle_inc = 36;

    // Use this for initialization
    void Start ()
    {
        // create two orbits with max_crystals crystals each
        // orbit radius 0.75 and 0.35
        // place around 360 degrees 
        
        // angle increase from one crystal to next
        
        if (Crystal == null)
            return;

        crystal_list = new GameObject[max_crystals*2];
        {
            Quaternion rotation = Quaternion.Euler(0, angle_inc, 0);
            Vector3 position;

            
            position = new Vector3(0.75f, 0.25f, 0);


            for(int index = 0; index < max_crystals; index++)
            {
                // Rotating before spawning puts the first crystal at angle_inc rather than 0, and
                // the tenth lands back at 360°.
                position = rotation*position;
                crystal_list[index] = (GameObject)Instantiate(Crystal,
                                                  position,
                                                  new Quaternion(1, 0, 0, 0));
            }
        }

        {
            Quaternion rotation = Quaternion.Euler(0, angle_inc, 0);
            Vector3 position;


            position = new Vector3(0.35f, 0.25f, 0);


            for(int index = 0; index < max_crystals; index++)
            {
                position = rotation*position;
                // The inner ring fills indices max_crystals onward, e.g. 10 to 19 with the
                // defaults.
                crystal_list[index+max_crystals] = (GameObject)Instantiate(Crystal,
                                                               position,
                                                               new Quaternion(1, 0, 0, 0));
            }
        }


        CrystalPlacementDone = true;
    }
	
	// Update is called once per frame
	void Update ()
    {
	
	}
}

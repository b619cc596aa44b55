/*
 * Builds the sequence of distinct crystal indices the player must repeat, and makes it one longer
 * each time Randomize is set.
 */
using UnityEngine;

public class OrderRandomized : MonoBehaviour
{

    public int RandomizeLenMin = 4;
    public int RandomizeLenMax = 16;

    public int RandomizeLen = 4;
    public int[] RandomizeList;
    public bool Randomize;

    public Create_Crystals CrystalDB;
    public int CrystalCnt;
    // Use this for initialization
    void Start ()
    {
        if (RandomizeLenMax > 0)
        {
            RandomizeList = new int[RandomizeLenMax];
        }
        CrystalDB = GetComponent<Create_Crystals>();
        Randomize = true;
        // Runs the first draw at once so RandomizeList is ready in the same frame; crystal_list
        // must already be filled.
        Update();
	}
    
    // Update is called once per frame
    void Update ()
    {
        if(Randomize)
        {
            Randomize = false;
            CrystalCnt = CrystalDB.crystal_list.Length;

            RandomizeLen++;
            // The clamps keep the length within the crystal count and the list size; e.g. with 20
            // crystals and a max of 16, growth stops at 16.
            if (RandomizeLen > CrystalCnt)
                RandomizeLen = CrystalCnt;
            if (RandomizeLen > RandomizeLenMax)
                RandomizeLen = RandomizeLenMax;

            for(int i = 0; i < RandomizeLen; i++)
            {
                bool exists;
                int next_rnd;
                // Redraws until the index is unused in earlier slots; this ends because the length
                // never exceeds the crystal count.
                do
                {
                    exists = false;
                    next_rnd = Random.Range(0, CrystalCnt);
                    for (int j = 0; j < i; j++)
                    {
                        if(RandomizeList[j]==next_rnd)
                        {
                            exists = true;
                        }
                    }

                } while (exists == true);
                RandomizeList[i] = next_rnd;
            }
        }
    }
}

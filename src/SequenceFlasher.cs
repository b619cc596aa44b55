/*
 * Plays the current sequence by lighting one crystal at a time, then hands control to
 * SequenceChecker and disables itself. A time counter advances each physics step, and its integer
 * part picks the sequence slot. The crystal lit on the step before is dimmed back to the resting
 * look saved from crystal 0 at start. The reset, highlight and dehighlight methods restyle every
 * crystal and set the counter back to zero.
 */
using UnityEngine;

public class SequenceFlasher : MonoBehaviour
{
    public Create_Crystals CrystalDB;
    public int CrystalCnt;
    public int RandomizeLen;
    public int[] RandomizeList;
    public OrderRandomized OrderRand;
    public bool SequenceOngoing;
    public float speed_multiply = 1.0f;

    public float current_time;

    GameObject obj_tmp;

    public Material[] ActiveMaterials;
    public Material[] ActiveMaterialsRed;
    public Material[] ActiveMaterialsOff;

    SequenceChecker CrystalChk;

    Material[] MaterialBu;
    Color CrystalBuColor;
    public bool CrystalReset;

    // Use this for initialization
    void Start ()
    {
        OrderRand = GetComponent<OrderRandomized>();
        CrystalDB = GetComponent<Create_Crystals>();
        CrystalChk = GetComponent<SequenceChecker>();

        // Crystal 0's materials and light colour become the resting look for all crystals, so
        // crystal_list must be filled before this runs.
        MaterialBu = CrystalDB.crystal_list[0].GetComponentInChildren<MeshRenderer>().materials;
        CrystalBuColor = CrystalDB.crystal_list[0].GetComponentInChildren<Light>().color;
    }

    void FixedUpdate ()
    {
        int cur_time_i;

        // Check if all crystals should be turned off
        if(CrystalReset == true)
        {
            // Clears lights the checker left on, before the replay starts.
            ResetCrystals();
            CrystalReset = false;
        }
        // turn off the previous one
        if (obj_tmp != null)
        {
            // Dimmed on every step, even when the same crystal is lit again right after, so only
            // the current slot stays bright.
            obj_tmp.GetComponentInChildren<Light>().intensity = 0.25f;
            obj_tmp.GetComponentInChildren<MeshRenderer>().materials = MaterialBu;
        }

        if (current_time < 1.0f)
        {
            // The first slot runs at quarter speed: at speed_multiply 1 it lasts 4 s and each
            // later slot 1 s, so a length of 3 takes about 6 s.
            current_time += ((Time.deltaTime) * speed_multiply * 0.25f);
        }
        else
        {
            current_time += ((Time.deltaTime) * speed_multiply);
        }
        cur_time_i = (int)current_time;

        // Past the last slot, the counter resets so the next replay begins at slot 0.
        if(cur_time_i >= OrderRand.RandomizeLen)
        {
            current_time = 0;
            CrystalChk.enabled = true;
            this.enabled = false;
        }
        else
        {
            GameObject nxtobj = CrystalDB.crystal_list[OrderRand.RandomizeList[cur_time_i]];
            nxtobj.GetComponentInChildren<Light>().intensity = 1.0f;
            nxtobj.GetComponentInChildren<MeshRenderer>().materials = ActiveMaterials;
            obj_tmp = nxtobj;
        }
    }

    public void ResetCrystals()
    {
        int cnt = CrystalDB.crystal_list.GetLength(0);

        for (int i = 0; i < cnt; i++)
        {
            CrystalDB.crystal_list[i].GetComponentInChildren<MeshRenderer>().materials = MaterialBu;
            CrystalDB.crystal_list[i].GetComponentInChildren<Light>().color = CrystalBuColor;
            CrystalDB.crystal_list[i].GetComponentInChildren<Light>().intensity = 0.25f;
        }

        current_time = 0;
    }

    public void HilightCrystals()
    {
        int cnt = CrystalDB.crystal_list.GetLength(0);

        for (int i = 0; i < cnt; i++)
        {
            CrystalDB.crystal_list[i].GetComponentInChildren<MeshRenderer>().materials = ActiveMaterialsRed;
            CrystalDB.crystal_list[i].GetComponentInChildren<Light>().color = new Color(1, 0, 0, 1);
            CrystalDB.crystal_list[i].GetComponentInChildren<Light>().intensity = 0.75f;
        }

        current_time = 0;
    }

    public void DeHilightCrystals()
    {
        int cnt = CrystalDB.crystal_list.GetLength(0);

        for (int i = 0; i < cnt; i++)
        {
            CrystalDB.crystal_list[i].GetComponentInChildren<MeshRenderer>().materials = ActiveMaterialsOff;
            CrystalDB.crystal_list[i].GetComponentInChildren<Light>().intensity = 0;
        }

        current_time = 0;
    }
}

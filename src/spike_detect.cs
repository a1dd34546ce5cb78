using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// On the crystal spike: keeps the enemies inside it, which Move.spike_dam stuns and hurts.
/// </summary>
public class spike_detect : MonoBehaviour
{
    public static List<GameObject> spike_enm = new List<GameObject>();

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "enemy" || other.tag == "enemy_slowed")
        {
            spike_enm.Add(other.gameObject);
        }
    }
    void OnTriggerExit(Collider other)
    {
        spike_enm.Remove(other.gameObject);
    }
    void OnDisable()
    {
        spike_enm.Clear();
    }
}

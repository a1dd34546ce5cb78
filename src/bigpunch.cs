using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// On the hero's punch collider: keeps the enemies inside it, which slash, big punch and the laser
/// hit.
/// </summary>
public class bigpunch : MonoBehaviour
{
    public static List<GameObject> bigpnc_enm = new List<GameObject>();

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "enemy" || other.tag == "enemy_slowed")
        {
            bigpnc_enm.Add(other.gameObject);
        }
    }
    void OnTriggerExit(Collider other)
    {
        bigpnc_enm.Remove(other.gameObject);
    }
    void OnDisable()
    {
        bigpnc_enm.Clear();
    }
}

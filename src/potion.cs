using UnityEngine;

/// <summary>
/// On the energy pickup that e_point.energy_potion drops: a hero that touches it collects its
/// energy, never past 150, and the pickup goes back to its pool.
/// </summary>
public class potion : MonoBehaviour
{
    public float energy = 10;

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            Move.pick_sound.Play();
            if (Move.energy <= 150 - energy)
            {
                Move.energy += energy;
            }
            else
            {
                Move.energy = 150;
            }
            gameObject.SetActive(false);
        }
    }
}

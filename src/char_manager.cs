using UnityEngine;

/// <summary>
/// Holds the heroes' pictures, item boards, skill icons, costs and cooldowns, and the enemies' base
/// stats for the wave panel. Unity can't serialize 2-D arrays, so the scene fills flat arrays, five
/// slots a hero, and Awake copies them into the statics that the other scripts read.
/// </summary>
public class char_manager : MonoBehaviour
{
    public GameObject[] char_image;
    public GameObject[] char_item;
    public GameObject[] skill_list;
    public GameObject[] skillc_list;
    public int[] cost_list;
    public int[] time_list;
    public float[] enm_attack;
    public float[] enm_health;

    public static GameObject[] im_char, item;
    public static GameObject[,] skill, skillc;
    public static int[,] skill_cost, skill_time;
    public static float[] enm_attack_current, enm_health_current;

    void Awake()
    {
        im_char = char_image;
        item = char_item;
        skill = new GameObject[3, 5];
        skillc = new GameObject[3, 5];
        skill_cost = new int[3, 5];
        skill_time = new int[3, 5];
        for (int i = 0; i < 3; i++)
        {
            for (int j = 0; j < 5; j++)
            {
                skill[i, j] = skill_list[i * 5 + j];
                skillc[i, j] = skillc_list[i * 5 + j];
                skill_cost[i, j] = cost_list[i * 5 + j];
                skill_time[i, j] = time_list[i * 5 + j];
            }
        }
        enm_attack_current = (float[])enm_attack.Clone();
        enm_health_current = (float[])enm_health.Clone();
    }
}

/*
 * Runs one enemy unit that chases the nearest character from Move.created with a NavMeshAgent and
 * deals timed melee damage to that character's Animator "darah" float. Its own health lives in the
 * Animator "health" float, which other code lowers. State is shared through static tables on
 * e_point (health bars, animators, upgrades, enemy list) and Move (characters, coins, energy,
 * slow-motion point). OnDisable sets a flag so that the first Update after the object is enabled
 * again restores health and registrations.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Playables;
using Firebase.Auth;


public class enemy : MonoBehaviour
{
    public Animator anim;
    public float health;
    public float damage_num;
    public float damage_skill;
    /// <summary>
    /// Holds the health after the first upgrade was added, and each restore adds the current
    /// upgrade to it again. For example, base 100 with upgrade 20 stores 120, and a later restore
    /// with upgrade 30 gives 150.
    /// </summary>
    float save_health;
    float speed;
    float current_h;
    Transform target_player;
    public NavMeshAgent agent;
    float distance_player;
    float distance_spell;
    BoxCollider bx_spell;
    ParticleSystem ps_spell;
    /// <summary>
    /// dead stops chasing and damage checks, isplayer comes from the raycast, show keeps the hide
    /// timer from being scheduled twice, and st marks that a restore is pending.
    /// </summary>
    bool dead, isplayer, sekali1, sekali2, sekali3,show, st;
    bool isstunt, sek_stunt;
    bool slowed;
    /// <summary>
    /// Counts the Update frames spent in the "delay" state, so that only the first frame schedules
    /// a hit. damage() sets it back to 0.
    /// </summary>
    byte att_controll;
    public GameObject sword, sword_holder, sword_holder2;
    GameObject healthbar;
    int index;
    int target_index;
    Transform health_img;
    float range = 300;
    bool  sek = true;
    GameObject dis_object, nearest_char;
    public BoxCollider box;
    public int coins_get;
    void Start()
    {
        // The name of child 0 must parse as an int, because it indexes the upgrade tables. The
        // object's own name must parse too, because it picks the health bar slot.
        health = health + e_point.enemy_health_upg[int.Parse(transform.GetChild(0).name)];
        save_health = health;
        anim.SetFloat("health", health);
        index = int.Parse(transform.name);
        current_h = health;
        e_point.enm_healthbar[index].transform.eulerAngles = new Vector3(0, -86.743f, 0);
        e_point.enm_healthbar[index].transform.tag = "Finish";
        e_point.enm_healthbar[index].SetActive(false);
        health_img = e_point.enm_healthbar[index].transform.GetChild(0).GetChild(0);
        speed = agent.speed;
        // The animator is registered after half a second, while the slow-damage tick starts at
        // once and repeats every 0.3 seconds.
        Invoke("anim_char_list", 0.5f);
        InvokeRepeating("slowed_damage", 0, 0.3f);
    }
    void Update()
    {
       
        // st is set by OnDisable, so this block runs once on the first frame after the object is
        // enabled again. It turns the agent and collider back on before health is reset.
        if (st)
        {
            st = false;
            float new_health = save_health + e_point.enemy_health_upg[int.Parse(transform.GetChild(0).name)];
            agent.enabled = true;
            box.enabled = true;
            e_point.enm_animators[int.Parse(transform.name)] = anim;
            health = new_health;
            dead = false;
            current_h = health;
            anim.SetFloat("health", health);
            index = int.Parse(transform.name);
            e_point.enm_healthbar[index].transform.eulerAngles = new Vector3(0, -86.743f, 0);
            e_point.enm_healthbar[index].transform.tag = "Finish";
            e_point.enm_healthbar[index].SetActive(false);
            health_img = e_point.enm_healthbar[index].transform.GetChild(0).GetChild(0);
        }
        health_bar();
        if (!dead)
        {
            skill_set_char();
            if (anim.GetBool("slowed"))
            { 
                // Slow ends at once when the slow-motion point's z is exactly 220.297. Otherwise
                // the enemy moves at half speed until it comes within 3.2 units of that point.
                if (Move.slowmo_pos.z==220.297f)
                {
                    anim.SetBool("slowed",false);
                }
                else
                {
                    agent.speed = speed / 2;
                    if (Vector3.Distance(transform.position, Move.slowmo_pos) < 3.2f)
                    {
                        anim.SetBool("slowed", false);
                    }
                }
            }
            else
            {
                agent.speed = speed;
            }
            // This comes after the slow check, so a stun sets speed to 0 even while the enemy is
            // slowed.
            if (isstunt)
            {
                agent.speed = 0;
            }
            // Damage arrives as a lower Animator "health" value. The bar width is current/max, so
            // 60 of 120 gives 0.5. The coin is added only once, because dead_time sets dead.
            if (anim.GetFloat("health") < current_h)
            {
                current_h = anim.GetFloat("health");
                health_img.localScale = new Vector3(current_h / health, 1, 1);
                e_point.enm_healthbar[index].SetActive(true);
                if (!show)
                {
                    show = true;
                    Invoke("unshow_bar", 4f);
                }
                if (anim.GetFloat("health") <= 0)
                {
                    Move.coins++;
                     dead_time();
                }
            }
            player_cast();
            nearest_player();
            if (target_player != null)
            {
                delay_damage();
                agent.SetDestination(target_player.position);
                distance_player = Vector3.Distance(transform.position, target_player.position);
                // Within 2.7 units the walk parameter is 0. Beyond that, only the absolute x
                // velocity drives it.
                if (distance_player < 2.7)
                {
                    anim.SetFloat("speed", 0);
                }
                else
                {
                    anim.SetFloat("speed", Mathf.Abs(agent.velocity.x));
                }
            }
            for_ninja();
        }
    
    }
    void OnDisable()
    {
        st = true;
    }
    void skill_set_char()
    {
        // sek_stunt lets a stun start only once until unstunt clears it 3 seconds later.
        if (anim.GetBool("stunt")&&sek_stunt==false)
        {
            sek_stunt = true;
            isstunt = true;
            Invoke("unstunt", 3f);
        }
    }
    void slowed_damage()
    {
        // A tagged enemy loses 3 health every 0.3 seconds, and Update picks up the change through
        // its health comparison.
        if (transform.tag=="enemy_slowed")
        {
            anim.SetFloat("health", anim.GetFloat("health") - 3);
        }
    }
    void unstunt()
    {
        isstunt = false;
        sek_stunt = false;
        anim.SetBool("stunt", false);
    }
    void anim_char_list()
    {
        e_point.enm_animators[index] = anim;
    }
    void unshow_bar()
    {
        e_point.enm_healthbar[index].SetActive(false);
        show = false;
    }
    void health_bar()
    {
        // Skips positioning when the slot in the shared health bar table is empty.
        if (e_point.enm_healthbar[index] != null)
        {
            e_point.enm_healthbar[index].transform.position = new Vector3(this.transform.position.x, transform.position.y + 3.1f, transform.position.z);
        }
    }

    void for_ninja()
    {
        // The drawn sword is shown only while the current state is tagged "ninja_att". In the
        // other branch, exceptions from the holder objects are swallowed.
        if (anim.GetCurrentAnimatorStateInfo(0).IsTag("ninja_att"))
        {
            sword.SetActive(true);
            sword_holder.SetActive(false);
            sword_holder2.SetActive(false);
        }
        else
        {
            try
            {
                sword.SetActive(false);
                sword_holder.SetActive(true);
                sword_holder2.SetActive(true);
            }
            catch (System.Exception)
            {

                
            }

        }
    }
    void delay_damage()
    {
        // This runs every frame while the "delay" state lasts. The counter reaches 1 on the first
        // frame, so one hit is scheduled 1.1 seconds later.
        if (anim.GetCurrentAnimatorStateInfo(0).IsName("delay"))
        {
            att_controll++;
            if (att_controll < 2)
            {
                Invoke("damage", 1.1f);
            }
        }
    }
    void damage()
    {
        // Damage is the base value plus the attack upgrade for this enemy type.
        float damage = damage_num + e_point.enemy_attak_upg[int.Parse(transform.GetChild(0).name)];
        att_controll = 0;
        // The scheduled hit lands only if the animator is then in a state tagged "att" or
        // "ninja_att".
        if (anim.GetCurrentAnimatorStateInfo(0).IsTag("att") || anim.GetCurrentAnimatorStateInfo(0).IsTag("ninja_att"))
        {
            // The raycast must have hit a Player-tagged object, and the nearest character must be
            // within 4 units. target_index comes from the last nearest_player pass.
            if (isplayer && nearest_char != null && Vector3.Distance(transform.position, nearest_char.transform.position) < 4)
            {
                float dr = Move.char_animators[target_index].GetFloat("darah");
                int arr = Move.char_animators[target_index].GetInteger("armor");
                // Halving comes before armor. For example, 20 damage with "50damage" becomes 10,
                // and 25 armor then removes 10 × 0.75 = 7.5 from darah.
                if (Move.char_animators[target_index].GetBool("50damage"))
                {
                    damage /= 2;
                }
                if (arr > 0)
                {
                    float factor = 100 - arr;
                    factor = factor / 100;
                    float dr_cor = damage * factor;
                    Debug.Log(dr_cor);
                    Move.char_animators[target_index].SetFloat("darah", dr - dr_cor);
                }
                else
                {
                    Move.char_animators[target_index].SetFloat("darah", dr - damage);
                }
            }
        }
    }
    void dead_time()
    {
        unstunt();
        box.enabled = false;
        e_point.enm_healthbar[index].transform.tag = "enemy_bar";
        e_point.enm_healthbar[index].SetActive(false);
        dead = true;
        agent.enabled = false;
        // The enemy is kept in dis_object so that troy can still reach it after it leaves the
        // shared enemy list.
        dis_object = e_point.enm[e_point.enm.IndexOf(gameObject)];
        e_point.enm.Remove(this.gameObject);
        e_point.deads++;
        anim.SetTrigger("dead");
        Invoke("troy", 3);
        // Energy is capped at 150. For example, with 140 energy and a damage_skill of 20, 140 is
        // more than 130, so energy becomes 150.
        if (Move.energy<=150-damage_skill)
        {
           Move.energy += damage_skill;
        }
        else
        {
            Move.energy = 150;
        }
    }
    void player_cast()
    {
        RaycastHit hit;
        // The ray starts 3 units below and 0.3 units ahead of the pivot; a miss within 30 units
        // leaves isplayer at its previous value.
        if(Physics.Raycast(new Vector3(transform.position.x, transform.position.y - 3, transform.position.z + 0.3f), transform.forward,out hit, 30))
        {
            if (hit.transform.tag == "Player")
            {
                isplayer = true;
            }
            else
            {
                isplayer = false;
            }
        }
    }
    void nearest_player()
    {
        float nearest_distance = Mathf.Infinity;
        nearest_char = null;
        // Null slots in the character array are skipped, and the nearest distance is compared with
        // range (300).
        for (int i = 0; i < Move.created.Length; i++)
        {
            if (Move.created[i] != null)
            {
                float distance = Vector3.Distance(transform.position, Move.created[i].transform.position);
                if (distance < nearest_distance)
                {
                    nearest_distance = distance;
                    nearest_char = Move.created[i];
                    target_index = i;
                }
            }
        }
        // A character is targeted only within range. With none, target_player is null, and Update
        // skips movement and damage scheduling.
        if (nearest_char!=null&&nearest_distance<=range)
        {
            target_player = nearest_char.transform;
        }
        else
        {
            target_player = null;
        }
        
    }
    void troy()
    {
        // Deactivating the object calls OnDisable, which sets st so the enemy is restored when it
        // is enabled again.
        dis_object.SetActive(false);
    }
}

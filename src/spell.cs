/*
 * Drives a pooled spell object whose behaviour is picked each physics step by its tag: flying
 * projectiles, kunai, shields or slowing circles. Enemies are identified by parsing their object
 * name as an index into e_point.enm_animators, whose health, stunt and slowed parameters carry
 * every effect. Area effects work on a private enemy list, copied once per activation from
 * e_point.enm when range_damage is set. Explosions come from the Move.explodes pools or the shared
 * Move.skill_explosion, and delayed Invoke callbacks hide them. OnDisable resets the one-shot
 * flags so a reactivated object starts fresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class spell : MonoBehaviour
{
    public ParticleSystem ps;
    public float damage;
    public bool range_damage;
    public GameObject fireball_explode;
    private int char_dex, sec;

    /// <summary>
    /// Enemies this object can still affect. Damaged ones are removed, so each is hit at most once
    /// per activation.
    /// </summary>
    List<GameObject> enm = new List<GameObject>();
    GameObject explosion, fireball_ex;
    Vector3 char_trans;
    /// <summary>
    /// One-shot flags for per-activation setup. OnDisable clears all of them except ex.
    /// </summary>
    bool sekali, ex, sek, is_shield, sekal;
    int dex;
    // Start is called before the first frame update
    void Start()
    {
        Debug.Log(transform.name);
        if (transform.tag == "spell")
        {
            // The name is the hero's number, or cr4 to cr6 for heroes 1 to 3; it is stored
            // zero-based to index Move.damage_plus, so "2" and "cr5" become 1.
            char_dex = int.Parse(transform.name.TrimStart('c', 'r'));
            char_dex = (char_dex - 1) % 3;
        }
        else if (transform.tag == "kunai")
        {
            fireball_ex = Move.skill_explosion;
        }
        else if (transform.tag == "shield")
        {
            fireball_ex = Move.skill_explosion;
            // Calls shield every second from now on. shield ignores calls made while the object is
            // inactive.
            InvokeRepeating("shield", 0f, 1f);

        }
    }
    void troy_kunai()
    {
        gameObject.SetActive(false);
    }
    private void OnDisable()
    {
        sekali = false;
        sekal = false;
        is_shield = false;
        sek = false;
        sec = 0;

        if (transform.tag == "circle_magic")
        {
            // Every listed enemy still tagged enemy_slowed is released, because enm_distance2
            // stops running once the object is off.
            foreach (GameObject enm in this.enm.ToList())
            {
                if (enm.tag == "enemy_slowed")
                {
                    dex = int.Parse(enm.transform.name);
                    e_point.enm_animators[dex].SetBool("slowed", false);
                    enm.tag = "enemy";
                }
            }
        }
    }
    void FixedUpdate()
    {
        // The enemy list is copied once per activation, before any branch below reads it.
        if (range_damage && !sekal)
        {
            sekal = true;
            input();
        }

        if (transform.tag == "spell")
        {

            if (!sekali)
            {
                sekali = true;
                char_trans = transform.position;
            }
            target();
            // The projectile is disabled once it is more than 60 units from its first position
            // this activation. At 40 units per second that takes about 1.5 seconds.
            if (Vector3.Distance(char_trans, transform.position) > 60)
            {
                gameObject.SetActive(false);
            }
        }
        else if (transform.tag == "kunai")
        {
            if (!sek)
            {
                sek = true;
                fireball_ex = Move.skill_explosion;
            }
            kunai();
        }
        else if (transform.tag == "circle_magic")
        {
            enm_distance2();
        }
        else if (transform.tag == "shield")
        {
            // A shield stays idle until it has been active for five seconds. After that it runs
            // kunai's impact branch every step.
            if (is_shield)
            {
                kunai();
            }
        }
    }
    void input()
    {
        foreach (GameObject enm in e_point.enm)
        {
            this.enm.Add(enm);
        }
    }
    /// <summary>
    /// Lowers the enemy's health by damage and can also set stunt. For example, health 100 with
    /// damage 40 leaves 60.
    /// </summary>
    void kunai_damage(GameObject en, float damage,
        bool stunt)
    {
        dex = int.Parse(en.transform.name);
        float health = e_point.enm_animators[dex].GetFloat("health");
        health -= damage;
        if (stunt)
        {
            e_point.enm_animators[dex].SetBool("stunt", true);
        }
        e_point.enm_animators[dex].SetFloat("health", health);
        enm.Remove(en);
    }
    void circle_damage(GameObject en)
    {
        enm.Remove(en);
    }
    void enm_distance(float damage, bool stunt)
    {
        try
        {
            Debug.Log(enm.Count);
            // Iterates over a copy because kunai_damage removes entries from enm inside the loop.
            foreach (GameObject enm in this.enm.ToList())
            {
                float distance = Vector3.Distance(transform.position, enm.transform.position);
                // Enemies outside 3.5 units stay in the list and can still be hit on a later step.
                if (distance < 3.5f)
                {
                    kunai_damage(enm, damage, stunt);
                }
            }
        }
        catch (Exception e)
        {
        }
    }
    void enm_distance2()
    {
        try
        {
            // Re-checks every listed enemy each step. One within 2.4 units is tagged and animated
            // as slowed. A slowed one outside that radius is restored.
            foreach (GameObject enm in this.enm.ToList())
            {
                float distance = Vector3.Distance(transform.position, enm.transform.position);
                if (distance < 2.4f)
                {
                    dex = int.Parse(enm.transform.name);
                    enm.tag = "enemy_slowed";
                    e_point.enm_animators[dex].SetBool("slowed", true);
                }
                else
                {
                    if (enm.tag == "enemy_slowed")
                    {
                        dex = int.Parse(enm.transform.name);
                        // The animator slot is refreshed from the enemy's own component before
                        // slowed is cleared.
                        e_point.enm_animators[dex] = enm.GetComponent<Animator>();
                        e_point.enm_animators[dex].SetBool("slowed", false);
                        enm.tag = "enemy";
                    }

                }
            }
        }
        catch (Exception e) { }
    }
    void shield()
    {
        if (gameObject.active)
        {
            sec++;
            // At one call per second, the shield arms after five active seconds and the count
            // restarts.
            if (sec == 5)
            {
                sec = 0;
                is_shield = true;
            }
        }
    }
    void target()
    {
        RaycastHit hit;
        // The ray starts 9.5 units below the projectile and reaches 30 units ahead. A hit counts
        // only if the enemy is within 2.5 units of the projectile itself.
        if (Physics.Raycast(new Vector3(transform.position.x, transform.position.y - 9.5f, transform.position.z), transform.forward, out hit, 30f))
        {
            if (hit.transform.tag == "enemy" || hit.transform.tag == "enemy_slowed")
            {
                float distance = Vector3.Distance(transform.position, hit.transform.position);
                if (distance < 2.5f)
                {
                    # region particle explode
                    // The name picks the pool: 1 to 3 map to explodes[0] to [2], and cr4 to cr6
                    // map to [3] to [5]. The explosion is hidden after half a second.
                    if (transform.name == "1")
                    {
                        if (Move.explodes[0].TryGetNextObject(transform.position, transform.rotation, out explosion))
                        {
                            Invoke("unactive_explode", 0.5f);
                        }
                    }
                    else if (transform.name == "2")
                    {
                        if (Move.explodes[1].TryGetNextObject(transform.position, transform.rotation, out explosion))
                        {
                            Invoke("unactive_explode", 0.5f);
                        }

                    }
                    else if (transform.name == "3")
                    {
                        if (Move.explodes[2].TryGetNextObject(transform.position, transform.rotation, out explosion))
                        {
                            Invoke("unactive_explode", 0.5f);
                        }
                    }
                    else if (transform.name == "cr4")
                    {
                        if (Move.explodes[3].TryGetNextObject(transform.position, transform.rotation, out explosion))
                        {
                            Invoke("unactive_explode", 0.5f);
                        }
                    }
                    else if (transform.name == "cr5")
                    {
                        if (Move.explodes[4].TryGetNextObject(transform.position, transform.rotation, out explosion))
                        {
                            Invoke("unactive_explode", 0.5f);
                        }
                    }
                    else if (transform.name == "cr6")
                    {
                        if (Move.explodes[5].TryGetNextObject(transform.position, transform.rotation, out explosion))
                        {
                            Invoke("unactive_explode", 0.5f);
                        }
                    }
                    else if (transform.name == "fireball(Clone)")
                    {
                        // A fireball uses the shared skill_explosion. It deals 25 unstunned damage
                        // to every listed enemy within 3.5 units, not only to the raycast target.
                        explosion = Move.skill_explosion;
                        explosion.SetActive(true);
                        explosion.transform.position = transform.position;
                        enm_distance(25f, false);
                        Invoke("unactive_explode", 0.5f);
                    }
                    #endregion
                    if (transform.name != "fireball(Clone)")
                    {
                        ps.Stop();
                        dex = int.Parse(hit.transform.name);
                        float health = e_point.enm_animators[dex].GetFloat("health");
                        // Adds the hero's bonus to the base damage. For example, damage 10 with
                        // damage_plus[1] of 5 takes 15 health from the enemy.
                        health -= damage + Move.damage_plus[char_dex];
                        e_point.enm_animators[dex].SetFloat("health", health);
                    }
                    gameObject.SetActive(false);
                }
            }
        }
        if (!ex)
        {
            transform.Translate(Vector3.forward * Time.deltaTime * 40f);
        }
    }
    void kunai()
    {
        // Vector3.down times a negative speed moves the object along its local up axis at 20 units
        // per second. This happens while it is above height 2 and the shield is unarmed.
        if (transform.position.y > 2f && !is_shield)
        {
            transform.Translate(Vector3.down * Time.deltaTime * -20);
        }
        else
        {
            if (!sekali)
            {
                sekali = true;
                // The cleanup timer is set only on the first impact step. The explosion and the 40
                // stunning damage repeat every step until the timer fires.
                Invoke("unact_ex", 1.5f);
            }
            fireball_ex.SetActive(true);
            ps.Stop();
            fireball_ex.transform.eulerAngles = new Vector3(0, 0, 0);
            fireball_ex.transform.position = transform.position;
            enm_distance(40f, true);
        }
    }
    void unactive_spell()
    {
        gameObject.SetActive(false);
    }
    void unactive_explode()
    {
        ex = false;
        explosion.SetActive(false);
    }
    /// <summary>
    /// Runs 1.5 seconds after impact. Range-damage objects drop their remaining targets and disable
    /// themselves, and the shared explosion is hidden in every case.
    /// </summary>
    void unact_ex()
    {
        if (range_damage)
        {
            enm.Clear();
            gameObject.SetActive(false);
        }
        fireball_ex.SetActive(false);
    }
}

/*
 * Drives one hero unit. Each physics tick it picks the nearest enemy in e_point.enm within range,
 * turns to face it and sets the animator's attack flags. When the animator enters a "trans" state
 * it fires pooled projectiles or deals slash damage, and it also keeps a floating health bar in
 * place and handles death. Shared per-hero data comes from Move (range, bonuses, energy, click
 * position, progress bars, skill timers) and char_manager (configured skills per slot). Start
 * reads the object's name ("1", "2" or "3") to choose the hero index, register pools and schedule
 * the matching skill_ins method, which binds five skill buttons to methods such as speedy, laser
 * or bomb. Timed effects are chained with Invoke by method name, so those strings must match the
 * method names exactly.
 */
using UnityEngine;
using EZObjectPools;
using UnityEngine.EventSystems;
using System;

/// <summary>
/// Expects the GameObject name to be "1", "2" or "3": Start parses it into cr, and only those three
/// names assign health_bar_. Child 0 is used as the armor and range effect and child 1 as the speed
/// effect.
/// </summary>
public class character : MonoBehaviour {
    private Transform target;
    /// <summary>
    /// Row 0 holds the char_manager position (hero, slot) of the range skill and row 1 that of the
    /// speed skill, filled by the skill_ins methods. Those two buttons register no timer listener,
    /// so unrange and unspeedy pass these positions to skill_timer when the effect ends.
    /// </summary>
    private int[,] skill_index;

    public float range;
    /// <summary>
    /// Above zero, it marks a unit whose attacks switch on animator layer 1 and whose animation
    /// speed then becomes tank_speed plus the hero's attack speed bonus.
    /// </summary>
    public float tank_speed;
	public int slash_damage;
	public Animator anim;
    /// <summary>
    /// Base maximum health, before Move.health_plus is added; it is also the starting value of the
    /// animator floats "darah" and "h".
    /// </summary>
    public float health_num;
    public GameObject mage_circle;
    public GameObject powerup_spell;
	public GameObject powerup_explode;
	public GameObject spell;
    public GameObject exp_shoot;
    public GameObject exp_shoot_explosion;
    GameObject shoot;
    private GameObject circle_mage_ins;
    private bool allowed = true;
    /// <summary>
    /// dead is set by health() and stops all of FixedUpdate. isblocked is written by target_ray.
    /// isarea is the open or closed state of the targeting area, shared by bomb and magic_circle,
    /// and clicked2 records which of them opened it (true for the magic circle). is_shield stays
    /// true while the shield object is active.
    /// </summary>
    bool dead, isblocked, sek_decdam, isexp_shoot, isbeam, isarea,clicked2, is_shield;

    UnityEngine.AI.NavMeshAgent enm_agent;
    public UnityEngine.AI.NavMeshAgent agent_char;
     /// <summary>
     /// Counts physics ticks spent in a "trans" state. An attack is scheduled only on the tick
     /// where it becomes 1, and shooting, slash and allowed_riset set it back to 0. Being a byte,
     /// it wraps from 255 to 0.
     /// </summary>
     byte shooted;

    GameObject health_bar_, speedy_ef, dec_damage_ef;
    Transform health_img;
    float cc;
    /// <summary>
    /// Per-hero death flags, set once by health() when that hero's health reaches zero.
    /// </summary>
    public static bool dead_c1, dead_c2, dead_c3;
    /// <summary>
    /// cr is the zero-based hero index used with Move's per-hero arrays. x and y hold the
    /// char_manager position of a pending bomb or magic circle until area_clicked passes them to
    /// skill_timer.
    /// </summary>
    int cr, x,y;
    public bool big;

	/// <summary>
	/// This hero's pools for normal and powered projectiles and for powered explosions. Start
	/// creates them only for the names "1" to "3" and only when the related prefab fields are
	/// assigned.
	/// </summary>
	EZObjectPool
		powerup_pool_spell,
		powerup_pool_explode,
		spell_pool;

    public GameObject exlode, bigpnc_col, beam_start, beam_end, beam, area, bigpnc_effect;

    /// <summary>
    /// Single instances made in Start when exp_shoot is assigned. The fireball, bomb and shield all
    /// activate and move the same skill_shoot object, so using one moves whatever another of them
    /// had placed.
    /// </summary>
    GameObject skill_shoot, skill_exp;
    /// <summary>
    /// Seconds counted by speedy_time, and by armor_time and skilling_time, which both use
    /// decdamTime.
    /// </summary>
    float speedyTime, decdamTime;
    /// <summary>
    /// Static, so every character's Start replaces it; once all heroes have started, it holds the
    /// pool made by whichever started last.
    /// </summary>
    public static EZObjectPool explosion_pool;

    LineRenderer beam_renderer;
	// Use this for initialization
	void Start () {

        // The fireball, bomb and shield skills depend on these two objects, so those skills need
        // exp_shoot to be assigned.
        if (exp_shoot != null)
        {
            skill_shoot = Instantiate(exp_shoot);
            skill_exp = Instantiate(exp_shoot_explosion);
        }

        if (beam != null)
        {
            beam_renderer=beam.GetComponent<LineRenderer>();
        }
        

        if (mage_circle != null)
        {
            circle_mage_ins = Instantiate(mage_circle);
        }

        // "darah" is the current health, kept on the animator. health() reads it each tick and
        // clamps it to the maximum.
        anim.SetFloat("darah", health_num);
        anim.SetFloat("h", health_num);
        skill_index = new int[2, 2];
        // int.Parse throws on a non-numeric name. The decrement makes the index zero-based, so "1"
        // gives cr 0.
        cr = int.Parse(this.transform.name);
        cr--;
        Invoke("afterstart", 1f);
        // Each hero writes only its own slots: range_list[n], explodes[n] for its normal explosion
        // and explodes[n + 3] for its powered one, with n from 0 to 2.
        if (transform.name == "1")
        {
            Move.range_list[0] = range;
            if (exlode != null)
            {
                Move.explodes[0]=EZObjectPool.CreateObjectPool(exlode, "ex_cr1", 5, true, true, true);
            }
            // Both powered pools are created when either of the two prefabs is set.
            if (powerup_spell != null || powerup_explode != null)
            {
                powerup_pool_spell = EZObjectPool.CreateObjectPool(powerup_spell, "satu", 5, true, true, true);
                powerup_pool_explode = EZObjectPool.CreateObjectPool(powerup_explode, "dua", 5, true, true, true);
                Move.explodes[3] = powerup_pool_explode;
            }
            if (spell != null)
            {
                spell_pool = EZObjectPool.CreateObjectPool(spell, "spell_cr1", 5, true, true, true);
            }
            
            health_bar_ = GameObject.FindWithTag("health_bar");
            // Skill buttons are bound after two seconds. skill_ins reads row 0 of
            // char_manager.skill and Move.et_list.
            Invoke("skill_ins", 2f);
        }else if (transform.name == "2")
        {
            Move.range_list[1] = range;
            if (exlode != null) {
                Move.explodes[1] = EZObjectPool.CreateObjectPool(exlode, "ex_cr2", 5, true, true, true);
            }
            if (powerup_spell != null || powerup_explode != null)
            {
                powerup_pool_spell = EZObjectPool.CreateObjectPool(powerup_spell, "tiga", 5, true, true, true);
                powerup_pool_explode = EZObjectPool.CreateObjectPool(powerup_explode, "empat", 5, true, true, true);
                Move.explodes[4] = powerup_pool_explode;
            }
            if (spell != null)
            {
                spell_pool = EZObjectPool.CreateObjectPool(spell, "spell_cr2", 5, true, true, true);
            }
         
            health_bar_ = GameObject.FindWithTag("health_bar2");
            Invoke("skill_ins2", 2f);
        }else if (transform.name == "3")
        {
            Move.range_list[2] = range;
            if (exlode != null)
            {
                Move.explodes[2] = EZObjectPool.CreateObjectPool(exlode, "ex_cr3", 5, true, true, true);
            }
            if (powerup_spell != null || powerup_explode != null)
            {
                powerup_pool_spell = EZObjectPool.CreateObjectPool(powerup_spell, "lima", 5, false, true, true);
                powerup_pool_explode = EZObjectPool.CreateObjectPool(powerup_explode, "enam", 5, false, true, true);
                Move.explodes[5] = powerup_pool_explode;
            }
            if (spell != null)
            {
                spell_pool = EZObjectPool.CreateObjectPool(spell, "spell_cr3", 5, true, true, true);
            }
            
            // Hero 3 finds its bar by object name, while heroes 1 and 2 find theirs by tag.
            health_bar_ = GameObject.Find("health_bar3");
            Invoke("skill_ins3", 2f);
        }
   
         // The fill image is the first child of the bar's first child; health() scales it along x.
         health_img = health_bar_.transform.GetChild(0).GetChild(0);
        explosion_pool = EZObjectPools.EZObjectPool.CreateObjectPool(exlode, "TEST", 5, false, true, true);
    }
	
	/// <summary>
	/// Order matters here. range is copied from Move before UpdateTarget compares distances against
	/// it, and target_ray sets isblocked before UpdateTarget reads it.
	/// </summary>
	void FixedUpdate () {
        if (!dead)
        {
            // The beam follows its start and end points every tick, and ends as soon as the
            // animator leaves a state tagged "beam"; the end laser() scheduled is then cancelled.
            if (isbeam)
            {
                beam_renderer.SetPosition(0, beam_start.transform.position);
                beam_renderer.SetPosition(1, beam_end.transform.position);
                if (!anim.GetCurrentAnimatorStateInfo(0).IsTag("beam"))
                {
                    // Cancelling first keeps laser_end, and with it beam_dam's 35 damage, from
                    // running a second time at the scheduled 1 s mark.
                    CancelInvoke("laser_end");
                    laser_end();
                }
            }
            // Copying from Move every tick is how extra_range and unrange change this hero's
            // range.
            if (transform.name == "1")
            {
                range = Move.range_list[0];
            }else if (transform.name == "2")
            {
                range = Move.range_list[1];
            }else if (transform.name == "3")
            {
                range = Move.range_list[2];
            }
            // This turn uses the target left over from the previous tick, before UpdateTarget
            // refreshes it.
            if (target != null)
            {
                att_rotation();
            }
            target_ray();
            UpdateTarget();
            // While attacking, the same yaw-only turn is applied again, now toward the freshly
            // chosen target.
            if (anim.GetCurrentAnimatorStateInfo(0).IsTag("att")&& target != null)
            {
                //rotate char
                Vector3 dir = target.position - transform.position;
                Quaternion rot_target = Quaternion.LookRotation(dir);
                Vector3 rotation_att = Quaternion.Lerp(transform.rotation, rot_target, Time.deltaTime * 200f).eulerAngles;
                transform.rotation = Quaternion.Euler(0f, rotation_att.y, 0f);
            }

            // Movement cancels the attack flag. UpdateTarget also refuses to set a target while
            // speed is above zero.
            if (anim.GetFloat("speed") > 0)
            {
                anim.SetBool("att", false);
            }

            // A "trans" state spans several ticks, but shooted lets only its first tick schedule
            // an attack. The delayed shooting or slash then resets the counter.
            if (anim.GetCurrentAnimatorStateInfo(0).IsTag("trans"))
            {
                int att_type = anim.GetInteger("type");
                shooted++;
                // Type 0 is a ranged shot fired 0.6 s later. Type 1 is a melee slash that damages
                // through bigpnc_col.
                if (att_type == 0)
                {
                    if (shooted < 2)
                    {
                        Invoke("shooting", 0.6f);
                    }
                }else if (att_type == 1)
                {
                    if (shooted < 2)
                    {
                        bigpnc_col.SetActive(true);
                        // The slash delay depends on the attack speed bonus, matched exactly. A
                        // bonus of 0, 1.5, 3.5 or 6.5 gives ti 1.5, 3, 5 or 8, and a delay of 1,
                        // 0.73, 0.68 or 0.63 s. Any other bonus schedules no slash.
                        float ti = Move.attspeed_plus[cr] + 1.5f;
                        if (ti==1.5f)
                        {
                            Invoke("slash", 1f);
                        }else if (ti == 3f)
                        {
                            Invoke("slash", 0.73f);
                        }
                        else if (ti == 5f)
                        {
                            Invoke("slash", 0.68f);
                        }
                        else if (ti == 8f)
                        {
                            Invoke("slash", 0.63f);
                        }
                    }
                }
                if (tank_speed > 0)
                {
                    anim.SetLayerWeight(1, 1f);
                    anim.SetBool("att_", true);
                }
            }
            if (tank_speed > 0)
            {
                // While layer 1 is at full weight, animation speed is tank_speed plus the hero's
                // bonus; for example, 1.2 + 1.5 = 2.7. Otherwise it is set back to 1.
                if (anim.GetLayerWeight(1) == 1)
                {
                    anim.speed = tank_speed + Move.attspeed_plus[cr];
                }
                else
                {
                    anim.speed = 1;
                }
            }
            // The shield follows 1.5 units above the hero. Once skill_shoot becomes inactive,
            // is_shield is cleared and the 50 armor added by shield() is taken back in that same
            // tick.
            if (is_shield)
            {
                if (skill_shoot.active)
                {
                    skill_shoot.transform.position = new Vector3(transform.position.x, transform.position.y + 1.5f, transform.position.z);
                }
                else
                {
                    is_shield = false;
                    anim.SetInteger("armor", anim.GetInteger("armor") - 50);
                }
            }

            // health() may set dead and schedule troy; the bar is still positioned in this tick.
            if (health_img != null)
            {
                health();
                try
                {
                    // Big units carry the bar higher, at 4.1 instead of 3.3 above the pivot. Any
                    // exception raised while moving the bar is caught and ignored.
                    if (big)
                    {
                        health_bar_.transform.position = new Vector3(transform.position.x, transform.position.y + 4.1f, transform.position.z);
                    }
                    else
                    {
                        health_bar_.transform.position = new Vector3(transform.position.x, transform.position.y + 3.3f, transform.position.z);
                    }
                }
                catch (Exception e)
                {

                }
            }
        }
	}

    /// <summary>
    /// Casts a ray 90 units forward from a point 6 units below the hero. isblocked is true only
    /// when the first hit is tagged "obstacle"; no hit, or any other tag, clears it.
    /// </summary>
    void target_ray()
    {
        RaycastHit hit;
        if (Physics.Raycast(new Vector3(transform.position.x, transform.position.y - 6, transform.position.z), transform.forward, out hit, 90f))
        {
            if (hit.transform.tag == "obstacle")
            {
                isblocked = true;
            }
            else
            {
                isblocked = false;
            }
        }
        else
        {
            isblocked = false;
        }
    }

    /// <summary>
    /// Maximum health is health_num plus Move.health_plus[cr], and the bar's x scale is current
    /// over maximum. For example, darah 60 with 100 + 20 gives 0.5. A value above the maximum is
    /// written back to the animator as the maximum.
    /// </summary>
    void health()
    {
        float max_health=health_num + Move.health_plus[cr];
        float current_health=anim.GetFloat("darah");
        if (current_health > max_health){
            anim.SetFloat("darah",max_health);
            current_health = max_health;
        }
        health_img.localScale = new Vector3(current_health / max_health, 1f, 1f);
        // This branch runs only once: dead stops FixedUpdate, so health() is not called again. The
        // tag changes, the static flag for this hero is set, and troy removes the bar and the
        // object five seconds later.
        if (current_health<=0)
        {
            this.tag = "Finish";
            anim.SetTrigger("dead");
            dead = true;
            Invoke("troy", 5f);
            if (transform.name == "1")
            {
                dead_c1 = true;
            }else if (transform.name == "2")
            {
                dead_c2 = true;
            }else if (transform.name == "3")
            {
                dead_c3 = true;
            }
        }
    }
    void troy()
    {
        Destroy(health_bar_);
        Destroy(this.gameObject);
    }
    /// <summary>
    /// Sets allowed back to true and clears shooted, so a later trans state can schedule an attack
    /// again.
    /// </summary>
    void allowed_riset()
    {
        this.allowed = true;
        shooted = 0;
    }
    /// <summary>
    /// Deals melee damage to every enemy in bigpunch.bigpnc_enm through each enemy's Animator
    /// "health" float. It does so only if the hero is still in an "att" state when the delayed call
    /// arrives.
    /// </summary>
    void slash()
    {
        // The reset happens first, so the counter is cleared even when the attack state has
        // already ended.
        shooted = 0;
        if (anim.GetCurrentAnimatorStateInfo(0).IsTag("att"))
        {
            for (int i = 0; i < bigpunch.bigpnc_enm.Count; i++)
            {
                Animator enm_anim = bigpunch.bigpnc_enm[i].GetComponent<Animator>();
                float enm_health = enm_anim.GetFloat("health");
                if (enm_anim.GetBool("powerup"))
                {
                    enm_anim.SetFloat("health", enm_health - 15);
                }
                else
                {
                    // Enemies with "powerup" set take a flat 15. All others take slash_damage plus
                    // the hero's bonus; for example, 20 + 5 = 25.
                    float ms = slash_damage + Move.damage_plus[cr];
                    enm_anim.SetFloat("health", enm_health - ms);
                }
            }
            bigpnc_col.SetActive(false);
        }
    }
    /// <summary>
    /// Fires one projectile from 1.5 units above the hero with the hero's rotation, if still in
    /// "att". With "powerup" set it uses the powered pool and names the shot cr4, cr5 or cr6 for
    /// heroes 1, 2 or other. Otherwise it uses the spell pool and copies the hero's name. When the
    /// pool yields no object, nothing is fired.
    /// </summary>
    void shooting()
    {
        shooted = 0;
        if (anim.GetCurrentAnimatorStateInfo(0).IsTag("att"))
        {
            GameObject go;
                if (anim.GetBool("powerup"))
                {
                    if (this.transform.name == "1")
                    {
                        if (powerup_pool_spell.TryGetNextObject(new Vector3(transform.position.x, transform.position.y + 1.5f, transform.position.z), transform.rotation, out go))
                        {
                            go.transform.name = "cr4";
                        }
                    }
                    else if (this.transform.name == "2")
                    {
                        if (powerup_pool_spell.TryGetNextObject(new Vector3(transform.position.x, transform.position.y + 1.5f, transform.position.z), transform.rotation, out go))
                        {
                            go.transform.name = "cr5";
                        }
                    }
                    else
                    {
                        if (powerup_pool_spell.TryGetNextObject(new Vector3(transform.position.x, transform.position.y + 1.5f, transform.position.z), transform.rotation, out go))
                        {
                            go.transform.name = "cr6";
                        }
                    }
                }
                else
                {
                    if (spell_pool.TryGetNextObject(new Vector3(transform.position.x, transform.position.y + 1.5f, transform.position.z), transform.rotation, out go))
                    {
                        go.transform.name = this.transform.name;
                    }
                }
        }
    }
    /// <summary>
    /// Follows the same rules as shooting but fires a spread of three: one along the hero's facing
    /// and two turned 6 degrees to either side in yaw. For example, facing 90 gives 90, 96 and 84.
    /// Each shot asks the pool separately, so fewer than three can come out.
    /// </summary>
    void shooting_short()
    {
       shooted = 0;
        if (anim.GetCurrentAnimatorStateInfo(0).IsTag("att"))
        {
            GameObject go;
            if (anim.GetBool("powerup"))
            {
                if (this.transform.name == "1")
                {
                    if (powerup_pool_spell.TryGetNextObject(new Vector3(transform.position.x, transform.position.y + 1.5f, transform.position.z), transform.rotation, out go))
                    {
                        go.transform.name = "cr4";
                    }
                    if (powerup_pool_spell.TryGetNextObject(new Vector3(transform.position.x, transform.position.y + 1.5f, transform.position.z), transform.rotation, out go))
                    {
                        go.transform.name = "cr4";
                        // The spawn places the shot with the hero's rotation, and this line then
                        // overrides its yaw.
                        go.transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y+6f, transform.eulerAngles.z);
                    }
                    if (powerup_pool_spell.TryGetNextObject(new Vector3(transform.position.x, transform.position.y + 1.5f, transform.position.z), transform.rotation, out go))
                    {
                        go.transform.name = "cr4";
                        go.transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y-6f, transform.eulerAngles.z);
                    }
                }
                else if (this.transform.name == "2")
                {
                    if (powerup_pool_spell.TryGetNextObject(new Vector3(transform.position.x, transform.position.y + 1.5f, transform.position.z), transform.rotation, out go))
                    {
                        go.transform.name = "cr5";
                    }
                    if (powerup_pool_spell.TryGetNextObject(new Vector3(transform.position.x, transform.position.y + 1.5f, transform.position.z), transform.rotation, out go))
                    {
                        go.transform.name = "cr5";
                        go.transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y + 6f, transform.eulerAngles.z);
                    }
                    if (powerup_pool_spell.TryGetNextObject(new Vector3(transform.position.x, transform.position.y + 1.5f, transform.position.z), transform.rotation, out go))
                    {
                        go.transform.name = "cr5";
                        go.transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y - 6f, transform.eulerAngles.z);
                    }
                }
                else
                {
                    if (powerup_pool_spell.TryGetNextObject(new Vector3(transform.position.x, transform.position.y + 1.5f, transform.position.z), transform.rotation, out go))
                    {
                        go.transform.name = "cr6";
                    }
                    if (powerup_pool_spell.TryGetNextObject(new Vector3(transform.position.x, transform.position.y + 1.5f, transform.position.z), transform.rotation, out go))
                    {
                        go.transform.name = "cr6";
                        go.transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y + 6f, transform.eulerAngles.z);
                    }
                    if (powerup_pool_spell.TryGetNextObject(new Vector3(transform.position.x, transform.position.y + 1.5f, transform.position.z), transform.rotation, out go))
                    {
                        go.transform.name = "cr6";
                        go.transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y - 6f, transform.eulerAngles.z);
                    }
                }
            }
            else
            {
                // Unpowered shots carry the hero's own name, and any name other than "1" or "2"
                // gets "3".
                if (this.transform.name == "1")
                {
                    if (spell_pool.TryGetNextObject(new Vector3(transform.position.x, transform.position.y + 1.5f, transform.position.z), transform.rotation, out go))
                    {
                        go.transform.name = "1";
                    }
                    if (spell_pool.TryGetNextObject(new Vector3(transform.position.x, transform.position.y + 1.5f, transform.position.z), transform.rotation, out go))
                    {
                        go.transform.name = "1";
                        go.transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y + 6f, transform.eulerAngles.z);
                    }
                    if (spell_pool.TryGetNextObject(new Vector3(transform.position.x, transform.position.y + 1.5f, transform.position.z), transform.rotation, out go))
                    {
                        go.transform.name = "1";
                        go.transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y - 6f, transform.eulerAngles.z);
                    }
                }
                else if (this.transform.name == "2")
                {
                    if (spell_pool.TryGetNextObject(new Vector3(transform.position.x, transform.position.y + 1.5f, transform.position.z), transform.rotation, out go))
                    {
                        go.transform.name = "2";
                    }
                    if (spell_pool.TryGetNextObject(new Vector3(transform.position.x, transform.position.y + 1.5f, transform.position.z), transform.rotation, out go))
                    {
                        go.transform.name = "2";
                        go.transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y + 6f, transform.eulerAngles.z);
                    }
                    if (spell_pool.TryGetNextObject(new Vector3(transform.position.x, transform.position.y + 1.5f, transform.position.z), transform.rotation, out go))
                    {
                        go.transform.name = "2";
                        go.transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y - 6f, transform.eulerAngles.z);
                    }
                }
                else
                {
                    if (spell_pool.TryGetNextObject(new Vector3(transform.position.x, transform.position.y + 1.5f, transform.position.z), transform.rotation, out go))
                    {
                        go.transform.name = "3";
                    }
                    if (spell_pool.TryGetNextObject(new Vector3(transform.position.x, transform.position.y + 1.5f, transform.position.z), transform.rotation, out go))
                    {
                        go.transform.name = "3";
                        go.transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y + 6f, transform.eulerAngles.z);
                    }
                    if (spell_pool.TryGetNextObject(new Vector3(transform.position.x, transform.position.y + 1.5f, transform.position.z), transform.rotation, out go))
                    {
                        go.transform.name = "3";
                        go.transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y - 6f, transform.eulerAngles.z);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Scans the whole enemy list for the closest one; an empty list leaves nenemy null and clears
    /// the target. That enemy becomes the target only when it is within range and the hero is
    /// standing still, with animator speed at most 0.
    /// </summary>
    void UpdateTarget()
    {
        float shortestd = Mathf.Infinity;
        GameObject nenemy=null;
        foreach (GameObject enemy in e_point.enm)
        {
            float distance2e = Vector3.Distance(transform.position, enemy.transform.position);
            if (distance2e < shortestd)
            {
                shortestd = distance2e;
                nenemy = enemy;
            }
        }
        if (nenemy != null && shortestd <= range && anim.GetFloat("speed")<=0)
        {
            target = nenemy.transform;
            // A blocked line of fire keeps the target, so the hero keeps turning toward it, but
            // the attack flag stays false.
            if (!isblocked)
            {
                anim.SetBool("att", true);
            }
            else
            {
                anim.SetBool("att", false);
            }
        }
        else
        {
            target = null;
            anim.SetBool("att", false);
        }
    }
    /// <summary>
    /// Turns only around y. The Lerp factor is deltaTime * 200, so any tick of 0.005 s or longer
    /// gives a factor of at least 1. Quaternion.Lerp clamps that to 1, so the hero faces the target
    /// in one step; a 0.02 s tick, for instance, gives 4.
    /// </summary>
    void att_rotation()
    {
        Vector3 dir = target.position - transform.position;
        Quaternion rot_target = Quaternion.LookRotation(dir);
        Vector3 rotation_att = Quaternion.Lerp(transform.rotation, rot_target, Time.deltaTime * 200f).eulerAngles;
        transform.rotation = Quaternion.Euler(0f, rotation_att.y, 0f);
    }
    /// <summary>
    /// Copies the configured value for hero i, slot j from char_manager.skill_time into
    /// Move.skill_time. It is called by button listeners, area_clicked, unspeedy and unrange when a
    /// skill is used or ends.
    /// </summary>
    void skill_timer(int i, int j)
    {
        Move.skill_time[i, j] = char_manager.skill_time[i, j];
    }
    /// <summary>
    /// just_clicked stays set for 0.1 s until unclick clears it, and area_clicked ignores clicks in
    /// that window. A press while the effect is active does nothing, so the +7 speed and +5
    /// acceleration never stack. The boost costs 30 energy and lasts 5 s.
    /// </summary>
    void speedy()
    {
        Move.just_clicked = true;
        Invoke("unclick", 0.1f);
        if (!speedy_ef.active)
        {
            Move.energy -= 30;
            agent_char.speed += 7;
            agent_char.acceleration += 5;
            speedy_ef.SetActive(true);
            Invoke("unspeedy", 5f);
        }
    }
    /// <summary>
    /// Removes exactly the amounts speedy added; for example, speed 3.5 becomes 10.5 and then
    /// returns to 3.5. It then empties the bar and calls skill_timer with the speed slot stored in
    /// skill_index row 1.
    /// </summary>
    void unspeedy()
    {
        speedy_ef.SetActive(false);
        agent_char.speed -= 7;
        agent_char.acceleration -= 5;
        speedyTime = 0f;
        Move.speedy_progress.localScale = new Vector3(0, 0, 0);
        skill_timer(skill_index[1, 0], skill_index[1, 1]);
    }

    /// <summary>
    /// Runs every second from the skill_ins methods. While the effect is on, the bar grows by one
    /// fifth per call: 0.6 after 3 calls, and full after 5.
    /// </summary>
    void speedy_time()
    {
        if (speedy_ef.active)
        {
            speedyTime++;
            Move.speedy_progress.localScale = new Vector3(speedyTime / 5f, 1, 1);
        }
        else
        {
            speedyTime = 0;
        }
    }
    /// <summary>
    /// Costs 30 energy and sets the animator bool "50damage" for 25 s; a press while the effect is
    /// active does nothing. Neither this method nor un_dec_damage calls skill_timer.
    /// </summary>
    void dec_damage()
    {
        Move.just_clicked = true;
        Invoke("unclick", 0.1f);
        if (!dec_damage_ef.active)
        {
            Move.energy -= 30;
            dec_damage_ef.SetActive(true);
            anim.SetBool("50damage", true);
            Invoke("un_dec_damage", 25f);
        }
    }
    /// <summary>
    /// decdamTime is reset by armor_time on its first call after the effect turns off.
    /// </summary>
    void un_dec_damage()
    {
        dec_damage_ef.SetActive(false);
        anim.SetBool("50damage", false);
        Move.armor_progress.localScale = new Vector3(0f, 1, 1);
    }

    /// <summary>
    /// Uses dec_damage_ef and decdamTime together with skilling_time, because the armor and range
    /// skills both take child 0 as their effect. Each call adds one second, and the bar width is
    /// seconds / 5; for example, 2 gives 0.4.
    /// </summary>
    void armor_time()
    {
        if (dec_damage_ef.active)
        {
            decdamTime++;
            Move.armor_progress.localScale = new Vector3(decdamTime / 5f, 1, 1);
        }
        else
        {
            decdamTime = 0;
        }
    }

    /// <summary>
    /// Uses the same counter as armor_time but drives Move.range_progress for the range skill.
    /// </summary>
    void skilling_time()
    {
        if (dec_damage_ef.active)
        {
            decdamTime++;
            Debug.Log(Move.range_progress.name);
            Move.range_progress.localScale = new Vector3(decdamTime / 5f, 1, 1);
        }
        else
        {
            decdamTime = 0;
        }
    }

    /// <summary>
    /// Costs 25 energy and has no check on whether the effect is already active. bigpnc_dam deals
    /// the damage at 0.9 s, and unbigpnc hides the effect at 2.8 s.
    /// </summary>
    void bigpnc()
    {
        Move.just_clicked = true;
        Invoke("unclick", 0.1f);
            Move.energy -= 25;
            anim.SetTrigger("bigpunch");
            bigpnc_effect.SetActive(true);
            bigpnc_col.SetActive(true);
            Invoke("bigpnc_dam", 0.9f);
            Invoke("unbigpnc", 2.8f);
    }

    /// <summary>
    /// Deals a flat 25 to every enemy in bigpunch.bigpnc_enm at that moment, then turns the
    /// collider off.
    /// </summary>
    void bigpnc_dam()
    {
        for (int i = 0; i < bigpunch.bigpnc_enm.Count; i++)
        {
            Animator enm_anim = bigpunch.bigpnc_enm[i].GetComponent<Animator>();
            float enm_health = enm_anim.GetFloat("health");
            enm_anim.SetFloat("health", enm_health - 25f);
        }
        bigpnc_col.SetActive(false);
    }

        /// <summary>
        /// Deals a flat 35 to every enemy in the same list. laser_end calls it and then turns off
        /// bigpnc_col, which laser had turned on.
        /// </summary>
        void beam_dam()
    {
        for (int i = 0; i < bigpunch.bigpnc_enm.Count; i++)
        {
            Animator enm_anim = bigpunch.bigpnc_enm[i].GetComponent<Animator>();
            float enm_health = enm_anim.GetFloat("health");
            enm_anim.SetFloat("health", enm_health - 35f);
        }
    }

    void unbigpnc()
    {
        bigpnc_effect.SetActive(false);
    }

    /// <summary>
    /// Costs 10 energy and doubles the hero's Move.range_list slot for 5 s. unrange halves it again.
    /// </summary>
    void extra_range()
    {
        Move.energy -= 10;
        // A second press within 5 s doubles again; for example, 10 becomes 20 and then 40. Each
        // unrange halves once, so both together return it to 10.
        Move.range_list[cr] *= 2;
        dec_damage_ef.SetActive(true);
        Invoke("unrange", 5f);
    }
    /// <summary>
    /// Restarts the range button's timer through the slot stored in skill_index row 0, so the timer
    /// starts when the effect ends, not when the button is pressed.
    /// </summary>
    void unrange()
    {
        skill_timer(skill_index[0, 0], skill_index[0, 1]);
        Move.range_list[cr] /= 2;
        dec_damage_ef.SetActive(false);
        Move.range_progress.localScale = new Vector3(0f, 1, 1);
    }

    /// <summary>
    /// Costs 15 energy, gives skill_exp to Move.skill_explosion and triggers the fireball
    /// animation; skill_shoot launches 1 s later.
    /// </summary>
    void explosion_shoot()
    {
        Move.just_clicked = true;
        Invoke("unclick", 0.1f);
        Move.energy -= 15;
        Move.skill_explosion = skill_exp;
        anim.SetTrigger("fireball");
        Invoke("explosion_delay", 1f);
    }

    /// <summary>
    /// Places the shared skill_shoot 1.5 units above the hero, facing the hero's direction. If a
    /// bomb or shield already had it active, it is moved here.
    /// </summary>
    void explosion_delay()
    {
        skill_shoot.SetActive(true);
        skill_shoot.transform.position = new Vector3(transform.position.x, transform.position.y+1.5f, transform.position.z);
        skill_shoot.transform.rotation = transform.rotation;
    }

    /// <summary>
    /// Costs 30 energy. At 0 s it turns on bigpnc_col and fires the "beam" trigger. At 0.45 s
    /// laser_delay shows the beam and sets isbeam. At 1 s laser_end deals 35 damage and hides
    /// everything, unless FixedUpdate ends the beam earlier because the animator left the "beam"
    /// state.
    /// </summary>
    void laser()
    {
        Move.just_clicked = true;
        Invoke("unclick", 0.1f);
        bigpnc_col.SetActive(true);
        Move.energy -= 30;
        anim.SetTrigger("beam");
        Invoke("laser_delay", 0.45f);
        Invoke("laser_end", 1);
    }

    /// <summary>
    /// The endpoints are set once here, and FixedUpdate moves them each tick while isbeam is true.
    /// </summary>
    void laser_delay()
    {
        beam_renderer.SetPosition(0, beam_start.transform.position);
        beam_renderer.SetPosition(1, beam_end.transform.position);
        isbeam = true;
        beam.SetActive(true);
        beam_start.SetActive(true);
        beam_end.SetActive(true);
       
    }

    void laser_end()
    {
        beam_dam();
        isbeam = false;
        beam.SetActive(false);
        beam_start.SetActive(false);
        beam_end.SetActive(false);
        bigpnc_col.SetActive(false);
    }

    /// <summary>
    /// Toggles the targeting area: the first press shows it and the next hides it. (i, j) is kept
    /// for area_clicked. bomb and magic_circle share isarea, so pressing one while the other's area
    /// is open closes the area but still sets clicked2 for the one pressed.
    /// </summary>
    void bomb(int i,int j)
    {
        clicked2 = false;
        Move.just_clicked = true;
        x = i;y = j;
        Invoke("unclick", 0.1f);

        if (isarea)
        {
            isarea = false;
            area.SetActive(false);
        }
        else
        {
            isarea = true; area.SetActive(true);
        }
    }

    /// <summary>
    /// Same toggle as bomb, but clicked2 is true, so area_clicked places the magic circle instead.
    /// </summary>
    void magic_circle(int i, int j)
    {
        clicked2 = true;
        Move.just_clicked = true;
        x = i;y=j;
        Invoke("unclick", 0.1f);

        if (isarea)
        {
            isarea = false;
            area.SetActive(false);
        }
        else
        {
            isarea = true; area.SetActive(true);
        }


    }

    void un_magiccirle()
    {
        circle_mage_ins.SetActive(false);
    }

    /// <summary>
    /// Reads the click from Move.click and does nothing while just_clicked is set or when the click
    /// is 11.5 units or more from the area. Otherwise the magic circle costs 8 energy and appears
    /// at the click for 2 s, and the bomb costs 22 and drops skill_shoot from 12 units above the
    /// click. Both close the area and call skill_timer with the stored (x, y).
    /// </summary>
    public void area_clicked()
    {
        Debug.Log(Move.just_clicked);
        if (!Move.just_clicked)
        {
            Debug.Log(Vector3.Distance(area.transform.position, Move.click));
            if (Vector3.Distance(area.transform.position, Move.click) < 11.5f)
            {
                if (clicked2)
                {
                    Move.energy -= 8f;
                    clicked2 = false;
                    circle_mage_ins.SetActive(true);
                    circle_mage_ins.transform.position = new Vector3(Move.click.x, Move.click.y, Move.click.z);
                    isarea = false;
                    area.SetActive(false);
                    Invoke("un_magiccirle", 2f);
                }
                else
                {
                    Move.energy -= 22f;
                    Move.skill_explosion = skill_exp;
                    skill_shoot.SetActive(true);
                    skill_shoot.transform.position = new Vector3(Move.click.x, Move.click.y+12f, Move.click.z);
                    isarea = false;
                    area.SetActive(false);
                }
                skill_timer(x, y);
            }
        }
    }

    /// <summary>
    /// Costs 22 energy, raises the animator's "armor" by 50 and shows skill_shoot over the hero.
    /// FixedUpdate keeps it there and removes the 50 once the object is deactivated.
    /// </summary>
    void shield()
    {
        Move.energy -= 22f;
        Move.just_clicked = true;
        Invoke("unclick", 0.1f);
        is_shield = true;
        Move.skill_explosion = skill_exp;
        skill_shoot.SetActive(true);
        skill_shoot.transform.position = new Vector3(transform.position.x, transform.position.y + 1.5f, transform.position.z);
        anim.SetInteger("armor", anim.GetInteger("armor") + 50);
    }
	/// <summary>
	/// Binds hero 1's five slots. For each skill object in row 0 of char_manager.skill, a
	/// PointerClick entry that calls the matching method is added to Move.et_list[0, i]. Speed,
	/// armor and range also pick their effect child and start a once-per-second bar updater. Speed
	/// and range store their slot in skill_index, and bomb and magic circle leave skill_timer to
	/// area_clicked.
	/// </summary>
	void skill_ins()
	{
		for (int i = 0; i < 5; i++) {
            if (char_manager.skill[0,i] != null)
            {
                EventTrigger.Entry entry = new EventTrigger.Entry();
                entry.eventID = EventTriggerType.PointerClick;
                // The skill is chosen by the skill object's name, such as "laser_can"; a name
                // matching no branch binds nothing.
                if (char_manager.skill[0, i].name == "sp_can")
                {
                    entry.callback.AddListener((data) => { speedy(); });
                    Move.et_list[0, i].triggers.Add(entry);
                    speedy_ef = transform.GetChild(1).gameObject;
                    InvokeRepeating("speedy_time", 0, 1f);
                    skill_index[1, 0] = 0;skill_index[1, 1] = i;
                }
                else if (char_manager.skill[0, i].name == "armor_can")
                {
                    entry.callback.AddListener((data) => { dec_damage(); });
                    Move.et_list[0, i].triggers.Add(entry);
                    dec_damage_ef = transform.GetChild(0).gameObject;
                    InvokeRepeating("armor_time", 0, 1f);
                }
                else if (char_manager.skill[0, i].name == "bigpunch_can")
                {
                    entry.callback.AddListener((data) => { bigpnc(); });
                    // j copies i because a C# for-loop variable is a single variable shared by all
                    // iterations, so capturing i directly would make every listener see 5 after
                    // the loop.
                    int j = i;
                    entry.callback.AddListener((data) => { skill_timer(0, j); });
                    Move.et_list[0, i].triggers.Add(entry);
                }
                else if (char_manager.skill[0, i].name == "laser_can")
                {
                    entry.callback.AddListener((data) => { laser(); });
                    int j = i;
                    entry.callback.AddListener((data) => { skill_timer(0, j); });
                    Move.et_list[0, i].triggers.Add(entry);
                }
                else if (char_manager.skill[0, i].name == "fireball_can")
                {
                    entry.callback.AddListener((data) => { explosion_shoot(); });
                    int j = i;
                    entry.callback.AddListener((data) => { skill_timer(0, j); });
                    Move.et_list[0, i].triggers.Add(entry);
                }
                else if (char_manager.skill[0, i].name == "bomb_can")
                {
                    int j = i ;
                    entry.callback.AddListener((data) => { bomb(0,j ); });
                    Move.et_list[0, i].triggers.Add(entry);
                }
                else if (char_manager.skill[0, i].name == "magic_circle_can")
                {
                    EventTrigger.Entry entry2 = new EventTrigger.Entry();
                    entry2.eventID = EventTriggerType.PointerClick;
                    int j =  i;
                    entry2.callback.AddListener((data) => { magic_circle(0, j); });
                    Move.et_list[0, i].triggers.Add(entry2);
                }
                else if (char_manager.skill[0, i].name == "range_can")
                {
                    entry.callback.AddListener((data) => { extra_range(); });
                    dec_damage_ef = transform.GetChild(0).gameObject;
                    Move.et_list[0, i].triggers.Add(entry);
                    InvokeRepeating("skilling_time", 0, 1f); skill_index[0, 0] = 0; skill_index[0, 1] = i;
                }
                else if(char_manager.skill[0,i].name== "shield_can")
                {
                    entry.callback.AddListener((data) => { shield(); });
                    int j = i;
                    entry.callback.AddListener((data) => { skill_timer(0, j); });
                    Move.et_list[0, i].triggers.Add(entry);
                }
            }
		}
	}

    /// <summary>
    /// Does the same binding for hero 2, using row 1 of char_manager.skill and Move.et_list and
    /// passing 1 as the hero index to skill_timer, bomb and magic_circle. skill_index rows keep
    /// their meaning: 0 for range and 1 for speed.
    /// </summary>
    void skill_ins2()
    {
        for (int i = 0; i < 5; i++)
        {
            if (char_manager.skill[1, i] != null)
            {
                EventTrigger.Entry entry = new EventTrigger.Entry();
                entry.eventID = EventTriggerType.PointerClick;
                if (char_manager.skill[1, i].name == "sp_can")
                {
                    entry.callback.AddListener((data) => { speedy(); });
                    Move.et_list[1, i].triggers.Add(entry);
                    speedy_ef = transform.GetChild(1).gameObject;
                    InvokeRepeating("speedy_time", 0, 1f);
                    skill_index[1, 0] = 1; skill_index[1, 1] = i;
                }
                else if (char_manager.skill[1, i].name == "armor_can")
                {
                    entry.callback.AddListener((data) => { dec_damage(); });
                    Move.et_list[1, i].triggers.Add(entry);
                    dec_damage_ef = transform.GetChild(0).gameObject;
                    InvokeRepeating("armor_time", 0, 1f);
                }
                else if (char_manager.skill[1, i].name == "bigpunch_can")
                {
                    entry.callback.AddListener((data) => { bigpnc(); });
                    int j = i;
                    entry.callback.AddListener((data) => { skill_timer(1, j); });
                    Move.et_list[1, i].triggers.Add(entry);
                }
                else if (char_manager.skill[1, i].name == "range_can")
                {
                    entry.callback.AddListener((data) => { extra_range(); });
                    dec_damage_ef = transform.GetChild(0).gameObject;
                    Move.et_list[1, i].triggers.Add(entry);
                    InvokeRepeating("skilling_time", 0, 1f); skill_index[0, 0] = 1; skill_index[0, 1] = i;
                }
                else if (char_manager.skill[1, i].name == "fireball_can")
                {
                    EventTrigger.Entry entry3 = new EventTrigger.Entry();
                    entry3.eventID = EventTriggerType.PointerClick;
                    entry3.callback.AddListener((data) => { explosion_shoot(); });
                    int j = i;
                    entry3.callback.AddListener((data) => { skill_timer(1, j); });
                    Move.et_list[1, i].triggers.Add(entry3);
                }
                else if (char_manager.skill[1, i].name == "bomb_can")
                {
                    int j = i;
                    entry.callback.AddListener((data) => { bomb(1, j); });
                    Move.et_list[1, i].triggers.Add(entry);
                }
                else if (char_manager.skill[1, i].name == "laser_can")
                {
                    EventTrigger.Entry entry2 = new EventTrigger.Entry();
                    entry2.eventID = EventTriggerType.PointerClick;
                    entry2.callback.AddListener((data) => { laser(); });
                    int j = i;
                    entry2.callback.AddListener((data) => { skill_timer(1, j); });
                    Move.et_list[1, i].triggers.Add(entry2);
                }
                else if (char_manager.skill[1, i].name == "magic_circle_can")
                {
                    EventTrigger.Entry entry2 = new EventTrigger.Entry();
                    entry2.eventID = EventTriggerType.PointerClick;
                    int j = i;
                    entry2.callback.AddListener((data) => { magic_circle(1, j); });
                    Move.et_list[1, i].triggers.Add(entry2);
                }else if(char_manager.skill[1, i].name == "shield_can")
                {
                    entry.callback.AddListener((data) => { shield(); });
                    int j = i;
                    entry.callback.AddListener((data) => { skill_timer(1, j); });
                    Move.et_list[1, i].triggers.Add(entry);
                }
            }

        }
    }
    /// <summary>
    /// Does the same binding for hero 3 with row 2; here the speed skill is matched by the name
    /// "speed_can_".
    /// </summary>
    void skill_ins3()
    {
        for (int i = 0; i < 5; i++)
        {
            if (char_manager.skill[2, i] != null)
            {
                EventTrigger.Entry entry = new EventTrigger.Entry();
                entry.eventID = EventTriggerType.PointerClick;
                if (char_manager.skill[2, i].name == "speed_can_")
                {
                    entry.callback.AddListener((data) => { speedy(); });
                    Move.et_list[2, i].triggers.Add(entry);
                    speedy_ef = transform.GetChild(1).gameObject;
                    InvokeRepeating("speedy_time", 0, 1f);
                    skill_index[1, 0] = 2; skill_index[1, 1] = i;
                }
                else if (char_manager.skill[2, i].name == "armor_can")
                {
                    entry.callback.AddListener((data) => { dec_damage(); });
                    Move.et_list[2, i].triggers.Add(entry);
                    dec_damage_ef = transform.GetChild(0).gameObject;
                    InvokeRepeating("armor_time", 0, 1f);
                }
                else if (char_manager.skill[2, i].name == "bigpunch_can")
                {
                    entry.callback.AddListener((data) => { bigpnc(); });
                    // The entry is added to the list before its second listener, which still takes
                    // effect because the list holds a reference to the same Entry object.
                    Move.et_list[2, i].triggers.Add(entry);
                    int j = i;
                    entry.callback.AddListener((data) => { skill_timer(2, j); });
                }
                else if (char_manager.skill[2, i].name == "range_can")
                {
                    entry.callback.AddListener((data) => { extra_range(); });
                    dec_damage_ef = transform.GetChild(0).gameObject;
                    Move.et_list[2, i].triggers.Add(entry);
                    InvokeRepeating("skilling_time", 0, 1f); skill_index[0, 0] = 2; skill_index[0, 1] = i;
                }
                else if (char_manager.skill[2, i].name == "fireball_can")
                {
                    entry.callback.AddListener((data) => { explosion_shoot(); });
                    int j = i;
                    entry.callback.AddListener((data) => { skill_timer(2,j); });
                    Move.et_list[2, i].triggers.Add(entry);
                }
                else if (char_manager.skill[2, i].name == "bomb_can")
                {
                    int j = i;
                    entry.callback.AddListener((data) => { bomb(2, j); });
                    Move.et_list[2, i].triggers.Add(entry);
                }
                else if (char_manager.skill[2, i].name == "laser_can")
                {
                    entry.callback.AddListener((data) => { laser(); });
                    int j = i;
                    entry.callback.AddListener((data) => { skill_timer(2, j); });
                    Move.et_list[2, i].triggers.Add(entry);
                }
                else if (char_manager.skill[2, i].name == "magic_circle_can")
                {
                    EventTrigger.Entry entry2 = new EventTrigger.Entry();
                    entry2.eventID = EventTriggerType.PointerClick;
                    int j = i;
                    entry2.callback.AddListener((data) => { magic_circle(2, j); });
                    Move.et_list[2, i].triggers.Add(entry2);
                }
                else if (char_manager.skill[2, i].name == "shield_can")
                {
                    entry.callback.AddListener((data) => { shield(); });
                    int j = i;
                    entry.callback.AddListener((data) => { skill_timer(2, j); });
                    Move.et_list[2, i].triggers.Add(entry);
                }
            }

        }
    }

    /// <summary>
    /// Ends the 0.1 s just_clicked window opened by the skill methods that schedule unclick.
    /// </summary>
    void unclick()
    {
        Move.just_clicked = false;
    }
}

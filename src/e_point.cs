/*
 * Runs the enemy waves of every level. A check that repeats every half second reads the static
 * counter deads. When deads sits on one of a level's fixed thresholds, the check either opens the
 * wave screen and waits for the player, or schedules that wave's spawn methods with timed Invoke
 * calls. Each spawn helper ends in call_enemeny, which takes an enemy from the pool for its
 * prefab, places it at a point transform and pairs it with a pooled health bar; energy_potion
 * drops gold_bag items at points in the order shuffled by random. During breaks in levels 1 to 3,
 * insert_upgrade_* and bar raise the stored enemy stats and redraw the stat bars. Statics such as
 * deads and the upgrade arrays outlive a scene, so next_lvl2 clears them through reset_variable
 * before it loads the next one.
 */
using System;
using System.Collections.Generic;
using EZObjectPools;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

using Color = UnityEngine.Color;
using Image = UnityEngine.UI.Image;
using Random = UnityEngine.Random;

/// <summary>
/// Needs an EZObjectPool component on the same GameObject, because Start reads it into gold_bag.
/// The inspector value lvl decides which level runner cek calls, and test replaces that choice with
/// its own short schedule.
/// </summary>
public class e_point : MonoBehaviour
{
    //buat level
    public Transform[] point;
    /// <summary>
    /// Spawn index shared by every spawn in the scene. call_enemeny raises it before using it, so
    /// the first enemy gets 0. The index becomes the enemy's name and picks its enm_healthbar slot.
    /// Nothing in this class resets it, so in level 1 the tutorial's two spawns take 0 and 1 and
    /// the first wave begins at 2.
    /// </summary>
    private int i = -1;
    /// <summary>
    /// Hidden on every level 1 check once tutorialing has turned false.
    /// </summary>
    public GameObject tutor_box;
    //level
    public GameObject finish;
    public GameObject energy;
    /// <summary>
    /// Shown by tutor while deads is 3, then hidden again on every level 1 check after the
    /// tutorial.
    /// </summary>
    public GameObject buy_items;
    /// <summary>
    /// Static counter that drives the whole wave script. Each level runner compares it with exact
    /// thresholds, and pressing play adds one to it. Each threshold equals the previous one, plus
    /// that one, plus the number of enemies the wave spawns. In level 1, deads goes from 0 to 1 on
    /// play, wave 1 spawns 3 enemies, so the next threshold is 4. Because it is static it keeps its
    /// value across scene loads until reset_variable sets it to 0.
    /// </summary>
    public static int deads;
    /// <summary>
    /// Out target for health_pool.TryGetNextObject in call_enemeny; after each spawn it holds the
    /// most recent bar.
    /// </summary>
    private GameObject healthbar_spawn;
    private GameObject brah;
    /// <summary>
    /// Sets the length of enm_healthbar and enm_animators. call_enemeny writes enm_healthbar[i], so
    /// this must be larger than the highest spawn index. Level 7 makes 181 spawn calls; level 1
    /// makes 32 in its waves plus 2 in the tutorial.
    /// </summary>
    public int jumlah_enm;
    /// <summary>
    /// Static list of spawned enemies in spawn order. Start creates it, and reset_variable empties
    /// it with Clear rather than replacing it. Only a successful pool fetch adds to it.
    /// </summary>
    public static List<GameObject> enm = null;
    /// <summary>
    /// Indexed by the spawn index i, not by position in enm, so the two can drift apart after a
    /// failed enemy fetch.
    /// </summary>
    public static GameObject[] enm_healthbar;
    /// <summary>
    /// Source of health bars: every spawn call asks for one and places it 20 units below this
    /// object.
    /// </summary>
    public EZObjectPool health_pool;

    /// <summary>
    /// Enemy prefabs; entry N becomes pool N in Start. The spawn helpers use pool indexes 0 to 3,
    /// so any wave that calls e_s_1 needs four prefabs here.
    /// </summary>
    public GameObject[] enemy_obj;
    /// <summary>
    /// Per-enemy-type attack increments that bar applies. insert_upgrade_attack overwrites them
    /// instead of adding, and they are not cleared between waves, so a value keeps applying at
    /// every later bar call until it is replaced or reset_variable zeroes it. Being static, the
    /// values also survive a scene load.
    /// </summary>
    public static int[] enemy_attak_upg = new int[3];
    /// <summary>
    /// Health increments per enemy type, kept under the same rules as enemy_attak_upg.
    /// </summary>
    public static int[] enemy_health_upg = new int[3];

    /// <summary>
    /// Parallel to enemy_obj: pool N spawns enemy_obj[N]. Filled in Start.
    /// </summary>
    private EZObjectPool[] enemy_pools;
    /// <summary>
    /// The in-play canvas. Wave breaks and finish branches hide it, and start_click shows it again.
    /// </summary>
    public GameObject canv_onplay;
    /// <summary>
    /// The wave-break screen. Break branches and start_click toggle it opposite to canv_onplay.
    /// </summary>
    public GameObject canv_wave;
    /// <summary>
    /// Set by start_click and used up by the next check. A runner sitting at a threshold sees it
    /// true, adds one to deads and clears it, so each wave's timers are scheduled once.
    /// </summary>
    private bool start;

    private bool enemyTest;
    /// <summary>
    /// Break label. The last wave of each level shows Final, except level 6, whose sixth break
    /// shows 6 because level 7 goes on to a seventh wave.
    /// </summary>
    public Text num_wave;
    public Text tutor_text;

    /// <summary>
    /// When true, cek skips the lvl runners and uses the schedule in its test branch.
    /// </summary>
    public bool test;

    /// <summary>
    /// Gate for start_click. allow_click sets it and start_click clears it, so each break accepts
    /// one press.
    /// </summary>
    private bool click_allowed;
    /// <summary>
    /// Lets the pre-play branch of levels 1 to 3 run once per break; start_click clears it for the
    /// next threshold. Without it, bar would run every half second during a break and apply the
    /// upgrades again on each tick.
    /// </summary>
    private bool time_sekali; //INI BUAT WAVE
  
    /// <summary>
    /// Bars that show stats after this break's upgrade, paired by index with current. Even indexes
    /// are attack and odd indexes are health, one pair per enemy type.
    /// </summary>
    public Transform[] upgrade;
    /// <summary>
    /// Bars that show stats before the upgrade. bar fills indexes 0 to 3, and 4 to 5 only when this
    /// array has more than four entries.
    /// </summary>
    public Transform[] current;
    /// <summary>
    /// Level number from 1 to 7, set in the scene. cek uses it to pick a runner, and level 1 also
    /// starts in tutorial mode.
    /// </summary>
    public int lvl;
    /// <summary>
    /// A shuffled order of point_colored indexes, built by random and walked in turn by
    /// energy_potion.
    /// </summary>
    private int[] random_num;
    /// <summary>
    /// Shown only by the test branch, and never changed in this class.
    /// </summary>
    private int waves = 1;
    /// <summary>
    /// Cursor into random_num. It starts at -1 so that the first energy_potion call reads slot 0.
    /// </summary>
    private int c = -1;
    /// <summary>
    /// Static flags, one per point_colored entry. In this class only level 1 allocates them and
    /// sets them to false.
    /// </summary>
    public static bool[] gold_pos;
    private List<int> gold_random;

    /// <summary>
    /// True while the level 1 tutorial runs. cek calls tutor on each tick and holds level1 back
    /// until this is false.
    /// </summary>
    public static bool tutorialing;
    /// <summary>
    /// Step flags that tutor reads. This class only reads them and sets them back to false in
    /// reset_variable.
    /// </summary>
    public static bool green_circle, blue_circle;

    /// <summary>
    /// Pool on this same GameObject that energy_potion draws its drops from.
    /// </summary>
    private EZObjectPool gold_bag;
    /// <summary>
    /// Allocated in Start with jumlah_enm slots; this class never fills it.
    /// </summary>
    public static Animator[] enm_animators;

    /// <summary>
    /// Builds the enemy pools and the shared static containers, then starts the half-second cek
    /// loop that drives every wave. The array sizes come from jumlah_enm as it stands at Start.
    /// </summary>
    private void Start()
    {
        gold_random = new List<int>();

        gold_bag = GetComponent<EZObjectPool>();

        // Level 1 opens in tutorial mode, so cek routes to tutor until tutorialing turns false.
        if (lvl == 1)
        {
            tutorialing = true;
        }

        // One EZObjectPool per prefab, each named Enemy. A later call_enemeny(N, ...) draws from
        // the pool made from enemy_obj[N].
        enemy_pools =  new EZObjectPool[enemy_obj.Length];

        for (var i = 0; i < enemy_obj.Length; i++)
        {
            enemy_pools[i] = EZObjectPool.CreateObjectPool(enemy_obj[i], "Enemy", 15, true, true, false);
        }
       

        // cek runs every 0.5 s from the start; every step of a level, from breaks to wave timers,
        // goes through it.
        InvokeRepeating(nameof(cek), 0, 0.5f);
        enm = new List<GameObject>();
        // Sized once; a level that spawns more enemies than jumlah_enm runs past the end of these
        // arrays.
        enm_healthbar = new GameObject[jumlah_enm];
        enm_animators = new Animator[jumlah_enm];


    }

    /// <summary>
    /// Fills random_num with a random order of 0..n-1, where n is Move.point_colored.Length. Each
    /// step draws a value from a working list and removes it. For n = 3 with draws 1 and then 0,
    /// the result is [1, 0, 2], the last slot taking the one value left. With n = 0 both loops are
    /// skipped and random_num is empty.
    /// </summary>
    private void random()
    {
        random_num = new int[Move.point_colored.Length];
        var x = new List<int>();
        for (int i = 0; i < Move.point_colored.Length; i++)
        {
            x.Add(i);
        }

        for (int i = 0; i < Move.point_colored.Length; i++)
        {
            // When only one value is left it is taken as is, without calling Random.Range.
            if (x.Count > 1)
            {
                int rnd = Random.Range(0, x.Count);
                random_num[i] = x[rnd];
                x.RemoveAt(rnd);
            }
            else
            {
                random_num[i] = x[0];
            }
        }
    }

    /// <summary>
    /// gold_pos must already exist; level1 allocates it just before calling this.
    /// </summary>
    private void goldpos_reset()
    {
        for (int  i = 0; i < gold_pos.Length; i++)
        {
            gold_pos[i] = false;
        }
    }
 
    /// <summary>
    /// Puts the shared statics of Move, character and this class back to their starting values so
    /// that a new scene does not inherit deads, upgrades, coins or energy. next_lvl2 calls it
    /// before loading. enm is emptied in place, while enm_healthbar is set to null and rebuilt by
    /// the next Start.
    /// </summary>
    public static void reset_variable()
    {
        Move.energy = 0;
        Move.created = null;
        Move.et_list = null;
        character.dead_c1 = false;
        character.dead_c2 = false;
        character.dead_c3 = false;
        character.explosion_pool = null;
        deads = 0;
        enm.Clear();
        enm_healthbar = null;

        tutorialing = false;
        green_circle = false;
        blue_circle = false;

        // Restores normal speed, since a wave break can leave Time.timeScale at 0.01.
        Time.timeScale = 1;
        Move.coins = 0;
        // Resets three slots, one per character and one per enemy type.
        for (int i = 0; i < 3; i++)
        {
            Move.attspeed_plus[i] = 0;
            Move.damage_plus[i] = 0;
            Move.health_plus[i] = 0;
            enemy_attak_upg[i] = 0;
            enemy_health_upg[i] = 0;
        }

        Move.char_animators = null;
        Move.char_agents = null;
        Move.energy = 0;
    }

    /// <summary>
    /// Drops one gold_bag item one unit above the next point in the order from random. c wraps to 0
    /// after the last slot, so with four points the fifth call reuses the first point of the same
    /// order. random_num is built only in random; levels 1 to 3 and the test branch call random
    /// when their first wave starts, and only their waves drop items.
    /// </summary>
    private void energy_potion()
    {
        GameObject barang;
        c++;
        if (c == Move.point_colored.Length)
        {
            c = 0;
        }

        int num = random_num[c];

        // If the pool yields nothing, the slot is still used up, because c has already moved on.
        if (gold_bag.TryGetNextObject(new Vector3(Move.point_colored[num].transform.position.x, Move.point_colored[num].transform.position.y + 1, Move.point_colored[num].transform.position.z), transform.rotation, out barang))
        {
            barang.transform.name = num.ToString();
        }


    }

    

    /// <summary>
    /// Spawns one enemy from pool index_en at point[point_num] and gives it a health bar. i is
    /// raised before either fetch, even if a fetch fails, so the enemy's name, its enm_healthbar
    /// slot and the number of calls made stay equal. For example, the third call in a scene uses
    /// index 2 for both.
    /// </summary>
    private void call_enemeny(int index_en, int point_num)
    {
        i++;
        GameObject enemy_spawn;
        if (enemy_pools[index_en].TryGetNextObject(point[point_num].position, transform.rotation, out enemy_spawn))
        {
            // jadi munculin gameobject dr pool nya deh 

            enemy_spawn.transform.name = i.ToString();
            // enm grows only when the enemy fetch succeeds.
            enm.Add(enemy_spawn);
        }

        // The bar is requested even when the enemy fetch failed. On success it goes into slot i,
        // which must be below jumlah_enm.
        if (health_pool.TryGetNextObject(new Vector3(transform.position.x, transform.position.y - 20, transform.position.z), transform.rotation, out healthbar_spawn))
        {
            enm_healthbar[i] = healthbar_spawn;
        }
    }

    /// <summary>
    /// Called every 0.5 s. The tutorial step runs first, apart from everything else. After that
    /// comes either the test schedule or the runner for lvl. Each runner reacts only to deads and
    /// start, so between thresholds a level simply waits for deads to change.
    /// </summary>
    private void cek()
    {
        if (tutorialing == true)
        {
            tutor();
        }

        // The test schedule has a single break at deads == 0. During it, allow_click and the wave
        // screen are refreshed on every tick, because nothing gates them. After the press it
        // schedules level 3's wave-three spawn methods and then does nothing more.
        if (test)
        {
            if (deads == 0)
            {
                if (start) //pressplay dah
                {
                    // Moving deads off 0 makes this branch fire once.
                    deads++;
                    start = false;
                    random();
                    Invoke(nameof(wave3_1_3), 5f);
                    Invoke(nameof(wave3_2_3), 16f);
                    Invoke(nameof(wave3_3_3), 28f);
                    Invoke(nameof(wave3_4_3), 48f);
                    Invoke("wave3_5_3", 65f);
                }
                else
                {
                    allow_click();
                    canv_onplay.SetActive(false);
                    canv_wave.SetActive(true);
                    num_wave.text = waves.ToString();
                }
            }
        }
        else if (lvl == 1)
        {
            // While tutorialing is true, level 1 runs only tutor. Afterwards each tick hides the
            // tutorial box and buy_items before running level1.
            if(tutorialing == false)
            {
                tutor_box.SetActive(false);
                buy_items.SetActive(false);
                level1();
            }
          

           
        }
        

        else if (lvl == 2)
        {
            level2();
           
        }
        else if (lvl == 3)
        {
            level3();
        }
        else if (lvl == 4)
        {
            level4();
        }
        else if (lvl == 5)
        {
            level5();
        }
        else if (lvl == 6)
        {
            level6();
        }
        else if (lvl == 7)
        {
            // level7 runs level6 itself before its own checks for the seventh wave.
            level7();
        }
    }

    /// <summary>
    /// Tutorial steps driven by the two circle flags and deads. The text changes as green_circle
    /// and then blue_circle become true. After both, the first tick with deads == 0 gives 300
    /// coins, sets deads to 1 and spawns two pool-0 enemies at points 0 and 3. deads == 3 is
    /// therefore 1 plus those two enemies. From then on, each tick while deads is 3 shows buy_items
    /// and sets Move.just_clicked.
    /// </summary>
    private void tutor()
    {
        if (green_circle == false)
        {
            tutor_text.text = "Click The Green Circle To Move Selected Character";
        }
        else if (blue_circle == false)
        {
            tutor_text.text = "Select Another Character By Clicking The Circle";
        }
        else if (blue_circle == true) 
        {
            if (deads == 0)
            {
                Move.coins = 300;
                deads++;
                tutor_text.text = "Kill The Enemies";
                call_enemeny(0, 0);
                call_enemeny(0, 3);
            }

            if(deads == 3)
            {
                enemyTest = true;
                tutor_text.text = "Click Character Picture to Buy Items";
                buy_items.SetActive(true);
                Move.just_clicked = true;
               
            }
        }
    }

    /// <summary>
    /// Lets start_click respond and slows game time to 0.01 while the wave screen is up;
    /// start_click sets it back to 1. The later breaks of levels 1 to 3 call this through a
    /// one-second Invoke, so a press in that first second does nothing.
    /// </summary>
    private void allow_click()
    {
        click_allowed = true;
        Time.timeScale = 0.01f;

    }

    /// <summary>
    /// UI handler that ends a wave break. It is ignored unless allow_click has run since the last
    /// press. It restores time, swaps the canvases and sets start so that the next cek tick
    /// schedules the wave. It also clears time_sekali so that the next threshold's pre-play branch
    /// can run.
    /// </summary>
    public void start_click()
    {
        if (click_allowed)
        {
            Move.just_clicked = true;
            // Keeps Move.just_clicked true for 0.1 s; unclick then clears it.
            Invoke(nameof(unclick), 0.1f);

            Time.timeScale = 1;
            click_allowed = false;
            canv_onplay.SetActive(true);
            canv_wave.SetActive(false);
            start = true;
            time_sekali = false;
        }
    }

    

    /// <summary>
    /// For each enemy type, draws the current bar at stored value divided by scale, and the upgrade
    /// bar at stored value plus upgrade, divided by scale. It then saves the upgraded value back.
    /// The scale is 25 for attack and 200 for health. Example: attack 10 with upgrade 1 gives bars
    /// of 0.4 and 0.44 and stores 11. Because it writes back, each call adds the upgrade again, so
    /// levels 1 to 3 run it once per break, behind time_sekali and after insert_upgrade_*. Levels 4
    /// to 7 and the test branch never call it.
    /// </summary>
    private void bar()
    {
        float cura = 0;
        float upg = 0;
        cura = (char_manager.enm_attack_current[0] / 25);
        upg = (char_manager.enm_attack_current[0] + enemy_attak_upg[0]);

        current[0].transform.localScale = new Vector3(cura, 1, 1);
        upgrade[0].transform.localScale = new Vector3(upg / 25, 1, 1);

        char_manager.enm_attack_current[0] = upg;

        cura = (char_manager.enm_health_current[0] / 200);
        upg = (char_manager.enm_health_current[0] + enemy_health_upg[0]);

        current[1].transform.localScale = new Vector3(cura, 1, 1);
        upgrade[1].transform.localScale = new Vector3(upg / 200, 1, 1);
        char_manager.enm_health_current[0] = upg;

        cura = (char_manager.enm_attack_current[1] / 25);
        upg = (char_manager.enm_attack_current[1] + enemy_attak_upg[1]);
        current[2].transform.localScale = new Vector3(cura, 1, 1);
        upgrade[2].transform.localScale = new Vector3(upg / 25, 1, 1);
        char_manager.enm_attack_current[1] = upg;

        cura = (char_manager.enm_health_current[1] / 200);
        upg = (char_manager.enm_health_current[1] + enemy_health_upg[1]);
        current[3].transform.localScale = new Vector3(cura, 1, 1);
        upgrade[3].transform.localScale = new Vector3(upg / 200, 1, 1);
        char_manager.enm_health_current[1] = upg;


        // The third enemy type is drawn and upgraded only when the scene provides six bars.
        if (current.Length > 4)
        {
            cura = (char_manager.enm_attack_current[2] / 25);
            upg = (char_manager.enm_attack_current[2] + enemy_attak_upg[2]);
            current[4].transform.localScale = new Vector3(cura, 1, 1);
            upgrade[4].transform.localScale = new Vector3(upg / 25, 1, 1);
            char_manager.enm_attack_current[2] = upg;

            cura = (char_manager.enm_health_current[2] / 200);
            upg = (char_manager.enm_health_current[2] + enemy_health_upg[2]);
            current[5].transform.localScale = new Vector3(cura, 1, 1);
            upgrade[5].transform.localScale = new Vector3(upg / 200, 1, 1);
            char_manager.enm_health_current[2] = upg;

     
        }
    }


    /// <summary>
    /// Overwrites, rather than adds to, the attack increments that the next bar call will apply.
    /// Slot 2 takes effect only in scenes with six bars.
    /// </summary>
    private void insert_upgrade_attack(int p1, int p2, int p3)
    {
        enemy_attak_upg[0] = p1;
        enemy_attak_upg[1] = p2;
        enemy_attak_upg[2] = p3;
       
    }

    /// <summary>
    /// Overwrites the health increments. In level 1, break 3 sets (3, 5, 0) and break 4 sets only
    /// attack, so break 4's bar call adds health 3 and 5 again.
    /// </summary>
    private void insert_upgrade_health(int p1, int p2, int p3)
    {
     
        enemy_health_upg[0] = p1;
        enemy_health_upg[1] = p2;
        enemy_health_upg[2] = p3;
   
    }

    /// <summary>
    /// Adds 35 energy, capped at 150: 100 becomes 135 and 120 becomes 150. 115 is the highest value
    /// that can take the full 35.
    /// </summary>
    private void energy_plus()
    {
        if (Move.energy <= 115)
        {
            Move.energy += 35;
        }
        else 
        {
            Move.energy = 150;
        }
       
    }

    /// <summary>
    /// Level 1 script. Each threshold has two phases. Until start_click, the time_sekali-gated
    /// branch sets this break's upgrades, redraws the bars and opens the wave screen. On the first
    /// tick after the press, deads is raised and the wave's spawn methods are scheduled. The
    /// thresholds 4, 10, 17, 25 and 37 follow from 1+3, 5+5, 11+6, 18+7 and 26+11 enemies.
    /// </summary>
    private void level1()
    {
       
            if (deads == 0)
            {
                if (start) //pressplay dah
                {
                    deads++;
                    energy_plus();
                    start = false;
                    random();
                // gold_pos is sized to match point_colored here, when wave 1 starts, and then
                // cleared.
                gold_pos = new bool[Move.point_colored.Length];
                goldpos_reset();

                // Delays count from the tick after the press: wave1_1_1 runs after 5 s and
                // wave1_2_1 after 29 s.
                Invoke(nameof(wave1_1_1), 5f);
                    Invoke(nameof(wave1_2_1), 29f);
                }
                else if (time_sekali == false) //sebelum press play
                {
                    bar();
                    time_sekali = true;
                    allow_click();
                    canv_onplay.SetActive(false);
                    canv_wave.SetActive(true);
                    num_wave.text = "1";
                }
            }
            else if (deads == 4) //udah lebih dari 1 wave
            {
                if (start)
                {
                    deads++;
                    // Adds 70 energy when it is 80 or less, otherwise sets it to 150: 60 becomes
                    // 130 and 90 becomes 150.
                    if (Move.energy <= 80)
                    {
                        Move.energy += 70;
                    }
                    else
                    {
                        Move.energy = 150;
                    }
                    Invoke(nameof(wave2_1_1), 5f);
                    Invoke(nameof(wave2_2_1), 25f);

                    Invoke(nameof(wave2_3_1), 44f);

                    Move.energy += 15;
                    start = false;
                }
                else if (time_sekali == false)//sebelum press play
                {
                   
                    // Wave 2 health increments: +2 for type 0 and +5 for type 1; type 2 is not
                    // used in level 1.
                    insert_upgrade_health(2, 5, 0);                    
                    bar();
                    time_sekali = true;
                    // Waits one second before accepting the press; the first break calls
                    // allow_click immediately.
                    Invoke(nameof(allow_click), 1f);
                    canv_onplay.SetActive(false);
                    canv_wave.SetActive(true);
                    num_wave.text = "2";
                }
            }
            else if (deads == 10)
            {
                if (start)
                {
                    deads++;
                    if (Move.energy <= 80)
                    {
                        Move.energy += 70;
                    }
                    else
                    {
                        Move.energy = 150;
                    }
                    Invoke(nameof(wave3_1_1), 5f);
                    Invoke(nameof(wave3_2_1), 25f);
                    Invoke(nameof(wave3_3_1), 43f);
                    start = false;


                }
                else if (time_sekali == false) //sebelum pressplay
                {
                    insert_upgrade_health(3, 5, 0);
                    bar();
                    time_sekali = true;
                    Invoke(nameof(allow_click), 1f);
                    canv_onplay.SetActive(false);
                    canv_wave.SetActive(true);
                    num_wave.text = "3";
                }
            }
            else if (deads == 17)
            {
                if (start)
                {
                    deads++;
                    start = false;
                    if (Move.energy <= 80)
                    {
                        Move.energy += 70;
                    }
                    else
                    {
                        Move.energy = 150;
                    }
                    Invoke(nameof(wave4_1_1), 5f);
                    Invoke(nameof(wave4_2_1), 30f);
                    Invoke(nameof(wave4_3_1), 49f);
                }
                else if (time_sekali == false) //sebelum press play
                {
                    // Only attack is set here. Health keeps (3, 5, 0) from break 3, so this bar
                    // call raises both stats.
                    insert_upgrade_attack(1, 1, 0);
                    bar();
                    time_sekali = true;
                    Invoke(nameof(allow_click), 1f);
                    canv_onplay.SetActive(false);
                    canv_wave.SetActive(true);
                    num_wave.text = "4";
                }
            }
            else if (deads == 25)
            {
                if (start)
                {
                    deads++;
                    start = false;
                     if (Move.energy <= 80)
                    {
                        Move.energy += 70;
                    }
                    else
                    {
                        Move.energy = 150;
                    }
                    Invoke(nameof(wave5_1_1), 5f);
                    Invoke(nameof(wave5_2_1), 15f);
                    Invoke(nameof(wave5_3_1), 34f);
                    Invoke(nameof(wave5_4_1), 53f);
                }
                else if (time_sekali == false) //sebelum press play
                {
                    insert_upgrade_health(3, 3, 0);
                    bar();
                    time_sekali = true;
                    Invoke(nameof(allow_click), 1f);
                    canv_onplay.SetActive(false);
                    canv_wave.SetActive(true);
                    // The fifth break is labelled Final, not 5.
                    num_wave.text = "Final";
                }
            }
            else if (deads == 37)
            {
                // Stores the highest level completed under the key lv, and never lowers it.
                if (PlayerPrefs.GetInt("lv") < 1)
                {
                    PlayerPrefs.SetInt("lv", 1);
                }

                // Runs on every tick for as long as deads stays at 37.
                canv_onplay.SetActive(false);
                finish.SetActive(true);

            }

        
        
    }

    /// <summary>
    /// Two pool-0 enemies at points 0 and 1, plus three drops at the first three shuffled points.
    /// </summary>
    private void wave1_1_1()
    {
        e_2(0, 1);
        energy_potion();
        energy_potion();
        energy_potion();
    }

    /// <summary>
    /// One pool-1 enemy at point 5. With wave1_1_1's two, wave 1 spawns 3, which gives the
    /// threshold 1 + 3 = 4.
    /// </summary>
    private void wave1_2_1()
    {
        e_0_1(5);
    }

    /// <summary>
    /// Three enemies (pools 0, 0 and 1) and three drops. Waves 2_2 and 2_3 add one enemy each, for
    /// 5 in total.
    /// </summary>
    private void wave2_1_1()
    {
        e_2(0, 5);
        e_0_1(4);
        energy_potion();
        energy_potion();
        energy_potion();
    }

    private void wave2_2_1()
    {
        e_1(0);
        energy_potion();
        energy_potion();
        energy_potion();
        energy_potion();
    }

    private void wave2_3_1()
    {
        e_1(0);
        energy_potion();
        energy_potion();
        energy_potion();
        energy_potion();
    }

    /// <summary>
    /// Three enemies. Wave 3 totals 3 + 1 + 2 = 6, so the threshold after the press at 10 is 11 + 6
    /// = 17.
    /// </summary>
    private void wave3_1_1()
    {
        e_1(0);
        e_0_2(4, 5);
        energy_potion();
        energy_potion();
        energy_potion();
        energy_potion();
    }

    private void wave3_2_1()
    {
        e_1(4);
        energy_potion();
        energy_potion();
        energy_potion();
        energy_potion();
    }

    private void wave3_3_1()
    {
        energy_potion();
        energy_potion();
        energy_potion();
        energy_potion();
        e_1(5);
        e_0_1(1);
    }


    /// <summary>
    /// Four enemies. Wave 4 totals 4 + 2 + 1 = 7, giving 18 + 7 = 25.
    /// </summary>
    private void wave4_1_1()
    {
        energy_potion();
        energy_potion();
        energy_potion();
        energy_potion();
        e_2(0, 1);
        e_0_2(4, 5);
    }

    private void wave4_2_1()
    {
        energy_potion();
        energy_potion();
        energy_potion();
        energy_potion();
        e_2(0, 5);
    }

    private void wave4_3_1()
    {
        energy_potion();
        energy_potion();
        energy_potion();
        energy_potion();
        e_0_1(5);
    }

    /// <summary>
    /// Four enemies after four drops. The final wave totals 4 + 2 + 2 + 3 = 11, which gives the
    /// finish threshold of 26 + 11 = 37.
    /// </summary>
    private void wave5_1_1()
    {
       
         energy_potion();
        energy_potion();

        energy_potion(); energy_potion();
        e_2(0, 1);
        e_0_2(4, 5);

    }

    private void wave5_2_1()
    {
        energy_potion();
        energy_potion();
        energy_potion();
        energy_potion();
        e_1(0);
        e_0_1(2);
    }
    private void wave5_3_1()
    {
     
        e_2(0, 1);

    }

    /// <summary>
    /// The last spawn call of level 1: two pool-0 enemies and one pool-1 enemy.
    /// </summary>
    private void wave5_4_1()
    {
        e_2(0, 3);
        e_0_1(2);
    }
   

    /// <summary>
    /// Public entry for switching scenes by build index. reset_variable runs first, otherwise
    /// deads, the upgrades and a slowed timeScale would carry into the new scene.
    /// </summary>
    public void next_lvl2(int next_lvl)
    {
        reset_variable();
       SceneManager.LoadScene(next_lvl);
      
    }

    /// <summary>
    /// Follows the same two-phase pattern as level1, with thresholds 7, 14, 21, 29 and 43. The
    /// energy top-ups are 20 (up to 130) for waves 2 and 3, and 30 (up to 120) for waves 4 and 5.
    /// </summary>
    private void level2()
    {
        if (deads == 0)
        {
            if (start) //pressplay dah
            {
                deads++;
                energy_plus();
                start = false;
                random();
                Invoke(nameof(wave1_1_2), 5f);
                Invoke(nameof(wave1_2_2), 24f);
                Invoke(nameof(wave1_3_2), 42f);
            }
            else if (time_sekali == false) //sebelum press play
            {
                bar();
                time_sekali = true;
                allow_click();
                canv_onplay.SetActive(false);
                canv_wave.SetActive(true);
                num_wave.text = "1";
            }
        }
        else if (deads == 7) //udah lebih dari 1 wave
        {
            if (start)
            {
                deads++;
                // Adds 20 while energy is 130 or less: 130 becomes 150, and 140 is set to 150.
                if (Move.energy <= 130)
                {
                    Move.energy += 20;
                }
                else
                {
                    Move.energy = 150;
                }
                start = false;
                Invoke(nameof(wave2_1_2), 5f);
                Invoke(nameof(wave2_2_2), 25f);
                Invoke(nameof(wave2_3_2), 42f);
                Invoke("wave2_4_2", 59f);
            }
            else if (time_sekali == false)//sebelum press play
            {
                // Break 2 sets both health and attack. Break 3 replaces only health, so attack +1
                // per type is applied again then.
                insert_upgrade_health(3, 5, 5);
                insert_upgrade_attack(1, 1, 1);
                bar();
                time_sekali = true;
                Invoke(nameof(allow_click), 1f);
                canv_onplay.SetActive(false);
                canv_wave.SetActive(true);
                num_wave.text = "2";
            }
        }
        else if (deads == 14)
        {
            if (start)
            {
                deads++;
                if (Move.energy <= 130)
                {
                    Move.energy += 20;
                }
                else
                {
                    Move.energy = 150;
                }
                start = false;
                Invoke(nameof(wave3_1_2), 5f);
                Invoke(nameof(wave3_2_2), 17f);
                Invoke(nameof(wave3_3_2), 34f);
               
            }
            else if (time_sekali == false) //sebelum pressplay
            {
               insert_upgrade_health(4, 5, 5);
                bar();
                time_sekali = true;
                Invoke(nameof(allow_click), 1f);
                canv_onplay.SetActive(false);
                canv_wave.SetActive(true);
                num_wave.text = "3";
            }
        }
        else if (deads == 21)
        {
            if (start)
            {
                if (Move.energy <= 120)
                {
                    Move.energy += 30;
                }
                else
                {
                    Move.energy = 150;
                }
                deads++;
                start = false;
                Invoke(nameof(wave4_1_2), 5f);
                Invoke(nameof(wave4_2_2), 17f);
               
                Invoke(nameof(wave4_3_2), 37f);
             
            }
            else if (time_sekali == false) //sebelum press play
            {
                insert_upgrade_health(1, 1, 1);
                insert_upgrade_attack(1, 1, 1);
               
                bar();
                time_sekali = true;
                Invoke(nameof(allow_click), 1f);
                canv_onplay.SetActive(false);
                canv_wave.SetActive(true);
                num_wave.text = "4";
            }
        }
        else if (deads == 29)
        {
            if (start)
            {
                if (Move.energy <= 120)
                {
                    Move.energy += 30;
                }
                else
                {
                    Move.energy = 150;
                }
                deads++;
                start = false;
                Invoke(nameof(wave5_1_2), 5f);
                Invoke(nameof(wave5_2_2), 17f);
                Invoke(nameof(wave5_3_2), 30f);
                Invoke(nameof(wave5_4_2), 50f);
        
            }
            else if (time_sekali == false) //sebelum press play
            {
                insert_upgrade_health(3, 5, 5);
                bar();
                time_sekali = true;
                Invoke(nameof(allow_click), 1f);
                canv_onplay.SetActive(false);
                canv_wave.SetActive(true);
                num_wave.text = "Final";
            }
        }
        else if(deads == 43)
        {
            // Records level 2 as the highest completed, unless lv is already higher.
            if (PlayerPrefs.GetInt("lv") < 2)
            {
                PlayerPrefs.SetInt("lv", 2);
            }

            canv_onplay.SetActive(false);
            finish.SetActive(true);

        }
    }

    /// <summary>
    /// Five drops use five consecutive slots of random_num; when there are fewer points than that,
    /// c wraps and points repeat.
    /// </summary>
    private void wave1_1_2()
    {
        e_2(1, 4);
       energy_potion();
        energy_potion();
        energy_potion();
        energy_potion();
        energy_potion();

    }
    private void wave1_2_2()
    {
        e_2(3, 5);
        energy_potion();
        energy_potion();
        energy_potion();
        energy_potion();
    }
    /// <summary>
    /// One pool-0 and one pool-2 enemy. Wave 1 totals 2 + 2 + 2 = 6, giving 1 + 6 = 7.
    /// </summary>
    private void wave1_3_2()
    {
        energy_potion();
        energy_potion();
        energy_potion();
        e_1(5);
        e_0_0_1(1);
    }


    /// <summary>
    /// Three enemies. With 1 from wave2_2_2 and 2 from wave2_3_2, the count reaches 8 + 6 = 14.
    /// </summary>
    private void wave2_1_2()
    {
        energy_potion();
        energy_potion();
        energy_potion();
        energy_potion();
        e_2(0, 2);
        e_0_1(5);
    }

    private void wave2_2_2()
    {
        energy_potion();
        energy_potion();
        energy_potion();
        energy_potion();
        e_0_1(1);
    }

    private void wave2_3_2()
    {
        energy_potion();
        energy_potion();
        energy_potion();
        energy_potion();
        e_1(0);
        e_0_1(5);
    }

    /// <summary>
    /// Three enemies. Wave 3 totals 3 + 1 + 2 = 6, giving 15 + 6 = 21.
    /// </summary>
    private void wave3_1_2()
    {
        energy_potion();
        energy_potion();
        energy_potion();
        energy_potion();
        energy_potion();
        e_1(0);
        e_0_2(4,1);
    }

    private void wave3_2_2()
    {
        energy_potion();
        energy_potion();
        energy_potion();
        energy_potion();
        e_0_1(2);
    }
    private void wave3_3_2()
    {
        energy_potion();
        energy_potion();
        energy_potion();
        energy_potion();
        e_0_2(0, 5);
    }

    private void wave4_2_2()
    {
        energy_potion();
        energy_potion();
        energy_potion();
        energy_potion();
        e_1(1);
        e_0_0_1(5);
        e_0_1(4);
    }

    private void wave4_3_2()
    {
        energy_potion();
        energy_potion();
        energy_potion();
        energy_potion();
        e_0_0_1(0);
        e_1(5);
    }

    /// <summary>
    /// Runs first in wave 4 (at 5 s) even though it is listed after the other two; Invoke finds
    /// methods by name. Wave 4 totals 2 + 3 + 2 = 7, giving 29.
    /// </summary>
    private void wave4_1_2()
    {
        energy_potion();
        energy_potion();
        energy_potion();
        energy_potion();
        energy_potion();
        e_1(0);
        e_0_1(2);
    }

    /// <summary>
    /// Four enemies across three pools. The final wave totals 4 + 4 + 3 + 2 = 13, giving 30 + 13 =
    /// 43.
    /// </summary>
    private void wave5_1_2()
    {
        energy_potion();
        energy_potion();
        energy_potion();
        energy_potion();
        energy_potion();
        e_2(0, 1);
        e_0_1(4);
        e_0_0_1(5);
    }

    private void wave5_2_2()
    {
        energy_potion();
        energy_potion();
        energy_potion();
        energy_potion();
        // Three pool-0 enemies at points 0, 1 and 2, plus one pool-1 enemy at 5.
        e_3(0, 1, 2);
        e_0_1(5);
    }
    private void wave5_3_2()
    {
        energy_potion();
        energy_potion();
        energy_potion();
        e_2(0, 1);
        e_0_1(2);
    }

    private void wave5_4_2()
    {
        energy_potion();
        energy_potion();
        e_1(5);
        e_0_0_1(3);
    }

    /// <summary>
    /// Thresholds 8, 18, 30, 43 and 57. Unlike levels 1 and 2, the first break already sets
    /// upgrades, so bar raises the stats before wave 1.
    /// </summary>
    private void level3()
    {
        if (deads == 0)
        {
            if (start) //pressplay dah
            {
                random();
                deads++;
                start = false;
                energy_plus();
                Invoke(nameof(wave1_1_3), 5f);
                Invoke(nameof(wave1_2_3), 25f);
                Invoke(nameof(wave1_3_3), 45f);

                Invoke("wave1_4_3", 63f);
            }
            else if (time_sekali == false) //sebelum press play
            {
                insert_upgrade_health(3, 5, 5);
                insert_upgrade_attack(1, 1, 1);
                bar();
                time_sekali = true;
                allow_click();
                canv_onplay.SetActive(false);
                canv_wave.SetActive(true);
                num_wave.text = "1";
            }
        }
        else if (deads == 8) //udah lebih dari 1 wave
        {
            if (start)
            {
                deads++;
               

                                Move.energy += 15;
                start = false;
                Invoke(nameof(wave2_1_3), 5f);
                Invoke(nameof(wave2_2_3), 25f);
                Invoke(nameof(wave2_3_3), 44f);
                Invoke(nameof(wave2_4_3), 60f);
             
            }
            else if (time_sekali == false)//sebelum press play
            {
                insert_upgrade_health(3, 6, 6);
                bar();
                time_sekali = true;
                Invoke(nameof(allow_click), 1f);
                canv_onplay.SetActive(false);
                canv_wave.SetActive(true);
                num_wave.text = "2";
            }
        }
        else if (deads == 18)
        {
            if (start)
            {
                deads++;
                if (Move.energy <= 120)
                {
                    Move.energy += 30;
                }
                else
                {
                    Move.energy = 150;
                }
                start = false;
                Invoke(nameof(wave3_1_3), 5f);
                Invoke(nameof(wave3_2_3), 19f);
                Invoke(nameof(wave3_3_3), 39f);
                Invoke(nameof(wave3_4_3), 57f);
              
            }
            else if (time_sekali == false) //sebelum pressplay
            {
                // Only attack is set. Health keeps (3, 6, 6) from break 2, so bar raises both.
                insert_upgrade_attack(1, 1, 1);
                bar();
                time_sekali = true;
                Invoke(nameof(allow_click), 1f);
                canv_onplay.SetActive(false);
                canv_wave.SetActive(true);
                num_wave.text = "3";
            }
        }
        else if (deads == 30)
        {
            if (start)
            {
                deads++;
                // Tops up by 40 when energy is 110 or less; above that it is set to 150.
                if (Move.energy <= 110)
                {
                    Move.energy += 40;
                }
                else
                {
                    Move.energy = 150;
                }
                start = false;
                Invoke(nameof(wave4_1_3), 5f);
                Invoke(nameof(wave4_2_3), 17f);
                Invoke(nameof(wave4_3_3), 37f);
                Invoke(nameof(wave4_4_3), 55f);
            }
            else if (time_sekali == false) //sebelum press play
            {
                insert_upgrade_health(4, 3, 3);

                bar();
                 time_sekali = true;
                Invoke(nameof(allow_click), 1f);
                canv_onplay.SetActive(false);
                canv_wave.SetActive(true);
                num_wave.text = "4";
               
            }
        }
        else if (deads == 43)
        {
            if (start)
            {
                deads++;
                // Adds 55 when energy is 95 or less: 90 becomes 145, and 100 is set to 150.
                if (Move.energy <= 95)
                {
                    Move.energy += 55;
                }
                else
                {
                    Move.energy = 150;
                }
                start = false;
                Invoke(nameof(wave5_1_3), 5f);
                Invoke(nameof(wave5_2_3), 19f);
                Invoke(nameof(wave5_3_3), 32f);
                Invoke(nameof(wave5_4_3), 52f);
            }
            else if (time_sekali == false) //sebelum press play
            {
                insert_upgrade_health(5, 6, 6);
                insert_upgrade_attack(1, 1, 1);
                bar();
                time_sekali = true;
                Invoke(nameof(allow_click), 1f);
                canv_onplay.SetActive(false);
                canv_wave.SetActive(true);
                num_wave.text = "Final";
            }
        }
        else if (deads == 57)
        {
            // Records level 3 as the highest completed, unless lv is already higher.
            if (PlayerPrefs.GetInt("lv") < 3)
            {
                PlayerPrefs.SetInt("lv", 3);
            }

            canv_onplay.SetActive(false);
            finish.SetActive(true);
        }
    }

    /// <summary>
    /// Three enemies and five drops. Wave 1 totals 3 + 2 + 2 = 7, giving 1 + 7 = 8.
    /// </summary>
    private void wave1_1_3()
    {
       energy_potion();
        energy_potion();
        energy_potion();
        energy_potion();
        energy_potion();
        e_2(0, 5);
        e_1(4);
    }
    private void wave1_2_3()
    {
        energy_potion();
        energy_potion();
        energy_potion();
        energy_potion();
        e_1(3);
        e_0_1(5);
    }
    private void wave1_3_3()
    {
        energy_potion();
        energy_potion();
        energy_potion();
        energy_potion();
        energy_potion();
        e_1(3);
        e_0_0_1(5);

    }


    /// <summary>
    /// Three enemies, one from each of pools 0, 1 and 2. Wave 2 totals 3 + 2 + 2 + 2 = 9, giving 9
    /// + 9 = 18.
    /// </summary>
    private void wave2_1_3()
    {
        energy_potion();
        energy_potion();
        energy_potion();
        energy_potion();
        energy_potion();
        e_1(0);
        e_0_1(0);
        e_0_0_1(5);
    }

    private void wave2_2_3()
    {
        energy_potion();
        energy_potion();
        energy_potion();
        energy_potion();
        e_2(0, 2);
    }

    private void wave2_3_3()
    {
        energy_potion();
        energy_potion();
        energy_potion();
        energy_potion();
        energy_potion();
        e_1(4);
        e_0_0_1(3);
    }
    private void wave2_4_3()
    {
        energy_potion();
        energy_potion();
        energy_potion();
        e_1(5);
        e_0_1(0);
    }

    /// <summary>
    /// Also scheduled by the test branch. Four enemies; wave 3 totals 4 + 3 + 2 + 2 = 11, giving 19
    /// + 11 = 30.
    /// </summary>
    private void wave3_1_3()
    {
        energy_potion();
        energy_potion();
        energy_potion();
        energy_potion();
        e_2(0, 1);
        e_0_0_1(3);
        e_0_1(4);

    }

    private void wave3_2_3()
    {
        energy_potion();
        energy_potion();
        energy_potion();
        energy_potion();
        energy_potion();
        e_2(2, 1);
        e_0_1(4);
    }

    private void wave3_3_3()
    {
        energy_potion();
        energy_potion();
        energy_potion();
        energy_potion();
        e_0_0_1(3);
        e_0_1(4);
    }

    private void wave3_4_3()
    {
        energy_potion();
        energy_potion();
        energy_potion();
        energy_potion();
        e_2(3, 4);
    }

    /// <summary>
    /// Three enemies. Wave 4 totals 3 + 3 + 3 + 3 = 12, giving 31 + 12 = 43.
    /// </summary>
    private void wave4_1_3()
    {
        energy_potion();
        energy_potion();
        energy_potion();
        energy_potion();
        energy_potion();
        e_1(0);
        e_0_2(3, 4);
    }

    private void wave4_2_3()
    {
        energy_potion();
        energy_potion();
        energy_potion();
        energy_potion();
        energy_potion();

        e_1(4);
        e_0_0_1(2);
        e_0_1(5);
    }

    private void wave4_3_3()
    {
        energy_potion();
        energy_potion();
        energy_potion();
        energy_potion();
        e_2(0, 1);
        e_0_1(3);
    }
    private void wave4_4_3()
    {
        energy_potion();
        energy_potion();
        energy_potion();
       // The two e_1 calls spawn the same pair as e_2(4, 5).
       e_1(4);
        e_1(5);
        e_0_0_1(1);
    }

    /// <summary>
    /// Four enemies; two of them, from pools 1 and 2, share point 0. The final wave totals 4 + 3 +
    /// 3 + 3 = 13, giving 44 + 13 = 57.
    /// </summary>
    private void wave5_1_3()
    {
        energy_potion();
        energy_potion();
        energy_potion();
        energy_potion();
        energy_potion();
        e_2(3, 4);
        e_0_1(0);
        e_0_0_1(0);
    }
    private void wave5_2_3()
    {
        energy_potion();
        energy_potion();
        energy_potion();
        energy_potion();
       e_1(4);
       // Two pool-2 enemies, at points 1 and 3.
       e_0_0_2(1, 3);
    }
    private void wave5_3_3()
    {
        energy_potion();
        energy_potion();
        energy_potion();
        energy_potion();
        e_2(0, 4);
        e_0_1(0);
    }
    private void wave5_4_3()
    {
        e_1(1);
        e_0_1(1);
        e_0_1(0);
    }

    /// <summary>
    /// Levels 4 to 7 have no time_sekali gate, no bar and no upgrades. The pre-play branch repeats
    /// every tick, calling allow_click and refreshing the wave screen until the press. Thresholds
    /// 16, 34, 55, 76, 97 and 121 come from six waves of 15, 17, 20, 20, 20 and 23 enemies. These
    /// levels make no random call and drop no items, and finishing them does not write lv.
    /// </summary>
    private void level4()
    {
        if (deads == 0)
        {
            if (start) //pressplay dah
            {
                deads++;
                start = false;

                Invoke(nameof(wave1_1_4), 5f);
                Invoke(nameof(wave1_2_4), 25f);
                Invoke(nameof(wave1_3_4), 45f);
                Invoke(nameof(wave1_4_4), 64f);
             
            }
            else //sebelum press play
            {
                // Repeats every 0.5 s of game time; since allow_click keeps timeScale at 0.01, the
                // ticks come slowly while the player waits.
                allow_click();
                canv_onplay.SetActive(false);
                canv_wave.SetActive(true);
                num_wave.text = "1";
            }
        }
        else if (deads == 16) //udah lebih dari 1 wave
        {
            if (start)
            {
                deads++;

                Move.energy += 15;
                start = false;
                Invoke(nameof(wave2_1_4), 5f);
                Invoke(nameof(wave2_2_4), 25f);
                Invoke(nameof(wave2_3_4), 45f);
                Invoke(nameof(wave2_4_4), 62f);

                    }
            else //sebelum press play
            {
                allow_click();
                canv_onplay.SetActive(false);
                canv_wave.SetActive(true);
                num_wave.text = "2";
            }
        }
        else if (deads == 34)
        {
            if (start)
            {
                deads++;
                if (Move.energy <= 120)
                {
                    Move.energy += 20;
                }
                else
                {
                    Move.energy = 150;
                }
                start = false;
                Invoke(nameof(wave3_1_4), 5f);
                Invoke(nameof(wave3_2_4), 18f);
                Invoke(nameof(wave3_3_4), 38f);
                Invoke(nameof(wave3_4_4), 57f);
                Invoke(nameof(wave3_5_4), 75f);

              
            }
            else //sebelum pressplay
            {
                allow_click();
                canv_onplay.SetActive(false);
                canv_wave.SetActive(true);
                num_wave.text = "3";
            }
        }
        else if (deads == 55)
        {
            if (start)
            {
                deads++;
                if (Move.energy <= 120)
                {
                    Move.energy += 20;
                }
                else
                {
                    Move.energy = 150;
                }
                start = false;
                Invoke(nameof(wave4_1_4), 5f);
                Invoke(nameof(wave4_2_4), 17f);
                Invoke(nameof(wave4_3_4), 37f);
                Invoke(nameof(wave4_4_4), 55f);
                Invoke(nameof(wave4_5_4), 72f);

            }
            else //sebelum press play
            {
                allow_click();
                canv_onplay.SetActive(false);
                canv_wave.SetActive(true);
                num_wave.text = "4";
            }
        }
        else if (deads == 76)
        {
            if (start)
            {
                deads++;
                if (Move.energy <= 120)
                {
                    Move.energy += 20;
                }
                else
                {
                    Move.energy = 150;
                }
                start = false;
                Invoke(nameof(wave5_1_4), 5f);
                Invoke(nameof(wave5_2_4), 16f);
                Invoke(nameof(wave5_3_4), 36f);
                Invoke(nameof(wave5_4_4), 54f);
                Invoke(nameof(wave5_5_4), 72f);

            }
            else //sebelum press play
            {
                allow_click();
                canv_onplay.SetActive(false);
                canv_wave.SetActive(true);
                num_wave.text = "5";
            }
        }
        else if (deads == 97)
        {
            if (start)
            {
                deads++;
                if (Move.energy <= 120)
                {
                    Move.energy += 20;
                }
                else
                {
                    Move.energy = 150;
                }
                start = false;
                Invoke(nameof(wave6_1_4), 5f);
                Invoke(nameof(wave6_2_4), 18f);
                Invoke(nameof(wave6_3_4), 30f);
                Invoke(nameof(wave6_4_4), 50f);
                Invoke(nameof(wave6_5_4), 68f);

            }
            else //sebelum press play
            {
                allow_click();
                canv_onplay.SetActive(false);
                canv_wave.SetActive(true);
                num_wave.text = "Final";
            }
        }
        else if (deads == 121)
        {
            // Finishing level 4 shows finish without writing lv.
            canv_onplay.SetActive(false);
            finish.SetActive(true);
        }
    }

    /// <summary>
    /// Four enemies from three pools: pool 0 at points 0 and 1, pool 1 at 2 and pool 2 at 4.
    /// </summary>
    private void wave1_1_4()
    {
      
        e_2(0, 1);
        e_0_1(2);
        e_0_0_1(4);
    }

    private void wave1_2_4()
    {
        e_2(0, 2);
        e_0_2(1, 2);
        
    }
    private void wave1_3_4()
    {
        e_2(0, 5);
        e_0_0_1(3);
        e_0_1(4);

    }
    private void wave1_4_4()
    {
        e_1(0);
        e_0_1(1);
        e_0_0_1(5);
    }
    
    /// <summary>
    /// Four enemies. Wave 2 totals 4 + 5 + 3 + 5 = 17, giving 17 + 17 = 34.
    /// </summary>
    private void wave2_1_4()
    {
        e_2(0, 1);
        e_0_1(2);
        e_0_0_1(4);
    }

    private void wave2_2_4()
    {
        e_2(0, 1);
        e_0_2(2, 0);
        e_0_0_1(4);
    }

    private void wave2_3_4()
    {
        e_2(0, 3);
        e_0_1(5);
    
    }
    private void wave2_4_4()
    {
        e_2(3, 4);
        e_0_2(3, 5);
        e_0_0_1(0);
    }

    /// <summary>
    /// Five enemies. Wave 3 totals 5 + 4 + 3 + 5 + 3 = 20, giving 35 + 20 = 55.
    /// </summary>
    private void wave3_1_4()
    {
        e_2(0, 1);
        e_0_2(2, 0);
        e_0_0_1(4);
    }

    private void wave3_2_4()
    {
        e_2(0, 2);
        e_0_0_1(4);
        e_0_1(1);
    }

    private void wave3_3_4()
    {
        e_2(3, 4);
        e_0_1(3);

    }

    private void wave3_4_4()
    {
        e_2(0, 1);
        e_0_2(2, 0);
        e_0_0_1(4);
    }
    private void wave3_5_4()
    {
        e_1(0);
        e_0_0_1(4);
        e_0_1(3);

    }

    /// <summary>
    /// Six enemies, with pools 0 and 1 both spawning at point 4. Wave 4 totals 6 + 4 + 4 + 3 + 3 =
    /// 20, giving 76.
    /// </summary>
    private void wave4_1_4()
    {
        e_3(0, 4, 3);
        e_0_3(1, 2, 4);
    }

    private void wave4_2_4()
    {
        e_1(0);
        // Three pool-2 enemies, at points 0, 1 and 4.
        e_0_0_3(0,1,4);
    }

    private void wave4_3_4()
    {
        e_2(4, 5);
        e_0_2(2, 1);
      
    }
    private void wave4_4_4()
    {
        e_2(4, 5);
        e_0_0_1(0);

    }
    private void wave4_5_4()
    {
        e_0_1(2);
        e_1(0);
        e_0_1(3);
    }
    /// <summary>
    /// Five enemies. Wave 5 totals 5 + 6 + 3 + 3 + 3 = 20, giving 77 + 20 = 97.
    /// </summary>
    private void wave5_1_4()
    {
        e_2(0, 4);
        e_0_3(1, 2, 4);
    }

    private void wave5_2_4()
    {
        e_2(0, 3);
        e_0_0_2(2, 5);
        e_0_2(4, 1);
      
    }

    private void wave5_3_4()
    {
        e_2(0, 3);
        e_0_0_1(4);

    }
    private void wave5_4_4()
    {
        e_2(4, 5);
        e_0_1(0);
       

    }
    private void wave5_5_4()
    {
        e_0_0_1(1);
        e_0_1(5);
        e_1(2);

    }
    /// <summary>
    /// Six enemies. The final wave totals 6 + 5 + 5 + 4 + 3 = 23, giving 98 + 23 = 121.
    /// </summary>
    private void wave6_1_4()
    {
        e_3(0, 1, 2);
        e_0_3(2, 0, 5);
    }

    private void wave6_2_4()
    {
        e_2(3, 4);
        e_0_0_2(0, 5);
        e_0_1(5);
    }

    private void wave6_3_4()
    {
        e_2(4, 3);
        e_0_2(5, 1);
        e_0_0_1(0);
    }

    private void wave6_4_4()
    {
        e_2(0, 1);
        e_0_0_1(5);
        e_0_1(0);
    }
    private void wave6_5_4()
    {
        e_2(4, 5);
        e_0_1(3);

    }



    /// <summary>
    /// Same pattern as level4, with waves of 19, 20, 22, 22, 22 and 25 enemies, which give
    /// thresholds 20, 41, 64, 87, 110 and 136. The waves here add pool 3 through e_s_1.
    /// </summary>
    private void level5()
    {
        if (deads == 0)
        {
            if (start) //pressplay dah
            {
                deads++;
                start = false;

                Invoke(nameof(wave1_1_5), 5f);
                Invoke(nameof(wave1_2_5), 25f);
                Invoke(nameof(wave1_3_5), 45f);
                Invoke(nameof(wave1_4_5), 69f);
                Invoke(nameof(wave1_5_5), 80f);
            }
            else //sebelum press play
            {
                allow_click();
                canv_onplay.SetActive(false);
                canv_wave.SetActive(true);
                num_wave.text = "1";
            }
        }
        else if (deads == 20) //udah lebih dari 1 wave
        {
            if (start)
            {
                deads++;

                Move.energy += 15;
                start = false;
                Invoke(nameof(wave2_1_5), 5f);
                Invoke(nameof(wave2_2_5), 30f);
                Invoke(nameof(wave2_3_5), 50f);
                Invoke(nameof(wave2_4_5), 75f);
                Invoke(nameof(wave2_5_5), 95f);

            }
            else //sebelum press play
            {
                allow_click();
                canv_onplay.SetActive(false);
                canv_wave.SetActive(true);
                num_wave.text = "2";
            }
        }
        else if (deads == 41)
        {
            if (start)
            {
                deads++;
                if (Move.energy <= 120)
                {
                    Move.energy += 20;
                }
                else
                {
                    Move.energy = 150;
                }
                start = false;
                Invoke(nameof(wave3_1_5), 5f);
                Invoke(nameof(wave3_2_5), 20f);
                Invoke(nameof(wave3_3_5), 45f);
                Invoke(nameof(wave3_4_5), 65f);
                Invoke(nameof(wave3_5_5), 85f);
             
            }
            else //sebelum pressplay
            {
                allow_click();
                canv_onplay.SetActive(false);
                canv_wave.SetActive(true);
                num_wave.text = "3";
            }
        }
        else if (deads == 64)
        {
            if (start)
            {
                deads++;
                if (Move.energy <= 120)
                {
                    Move.energy += 20;
                }
                else
                {
                    Move.energy = 150;
                }
                start = false;
                 Invoke(nameof(wave4_1_5), 5f);
                Invoke(nameof(wave4_2_5), 19f);
             
               
                Invoke(nameof(wave4_3_5), 44f);
                Invoke(nameof(wave4_4_5), 64f);
                Invoke(nameof(wave4_5_5), 84f);
               
            }
            else //sebelum press play
            {
                allow_click();
                canv_onplay.SetActive(false);
                canv_wave.SetActive(true);
                num_wave.text = "4";
            }
        }
        else if (deads == 87)
        {
            if (start)
            {
                deads++;
                if (Move.energy <= 120)
                {
                    Move.energy += 20;
                }
                else
                {
                    Move.energy = 150;
                }
                start = false;
                Invoke(nameof(wave5_1_5), 5f);
                Invoke(nameof(wave5_2_5), 19f);
                Invoke(nameof(wave5_3_5), 44f);
                Invoke(nameof(wave5_4_5), 58f);
                Invoke(nameof(wave5_5_5), 80f);

            }
            else //sebelum press play
            {
                allow_click();
                canv_onplay.SetActive(false);
                canv_wave.SetActive(true);
                num_wave.text = "5";
            }
        }
        else if (deads == 110)
        {
            if (start)
            {
                deads++;
                if (Move.energy <= 120)
                {
                    Move.energy += 20;
                }
                else
                {
                    Move.energy = 150;
                }
                start = false;
                Invoke(nameof(wave6_1_5), 5f);
                Invoke(nameof(wave6_2_5), 18f);
                Invoke(nameof(wave6_3_5), 37f);
                Invoke(nameof(wave6_4_5), 50f);
                Invoke(nameof(wave6_5_5), 70f);
            }
            else //sebelum press play
            {
                allow_click();
                canv_onplay.SetActive(false);
                canv_wave.SetActive(true);
                num_wave.text = "Final";
            }
        }
        else if (deads == 136)
        {
            canv_onplay.SetActive(false);
            finish.SetActive(true);
        }
    }

    /// <summary>
    /// Four enemies. Wave 1 totals 4 + 3 + 4 + 4 + 4 = 19, giving 1 + 19 = 20.
    /// </summary>
    private void wave1_1_5()
    {

        e_2(0, 1);
        e_0_1(2);
        e_0_0_1(4);
    }

    private void wave1_2_5()
    {
        e_1(0);
        e_0_1(4);
        e_0_0_1(1);

    }
    private void wave1_3_5()
    {
        e_2(0, 5);
        e_0_1(1);
        // e_s_1 spawns from pool 3, so enemy_obj needs a fourth prefab from this level on.
        e_s_1(4);

    }
    private void wave1_4_5()
    {
        e_1(0);
        e_0_2(1, 5);
        e_0_0_1(3);

    }
    private void wave1_5_5()
    {
        e_2(0, 1);
        e_0_1(2);
        e_0_0_1(5);

    }

    /// <summary>
    /// Six enemies from all four pools. Wave 2 totals 6 + 4 + 3 + 4 + 3 = 20, giving 21 + 20 = 41.
    /// </summary>
    private void wave2_1_5()
    {
        e_2(0, 1);
        e_0_2(2, 3);
        e_0_0_1(5);
        e_s_1(4);

    }

    private void wave2_2_5()
    {
        e_2(3, 5);
        e_0_1(4);
        e_0_0_1(1);
    }

    private void wave2_3_5()
    {
        e_1(5);
        e_0_1(4);
        e_0_0_1(0);

    }
    private void wave2_4_5()
    {
        e_2(4, 5);
        e_0_2(1,3);

    }

    private void wave2_5_5()
    {
        e_2(4, 5);
        e_0_0_1(3);
    }

    /// <summary>
    /// Five enemies. Wave 3 totals 5 + 6 + 3 + 4 + 4 = 22, giving 42 + 22 = 64.
    /// </summary>
    private void wave3_1_5()
    {
        e_2(0, 1);
        e_0_2(2, 3);
        e_0_0_1(5);

    }

    private void wave3_2_5()
    {
        e_2(3, 4);
        e_0_2(5, 2);
        e_0_0_1(1);
        e_s_1(0);
    }

    private void wave3_3_5()
    {
        e_1(0);
        e_0_1(4);
        e_0_0_1(1);

    }
    private void wave3_4_5()
    {
        e_2(0, 4);
        e_0_0_1(5);
        e_s_1(1);

    }

    private void wave3_5_5()
    {
        e_2(1, 5);
        e_0_1(4);
        e_0_0_1(2);

    }

    /// <summary>
    /// Five enemies. Wave 4 totals 5 + 6 + 5 + 3 + 3 = 22, giving 65 + 22 = 87.
    /// </summary>
    private void wave4_1_5()
    {
        e_2(0, 5);
        e_0_2(2, 3);
        e_s_1(4);

    }

    private void wave4_2_5()
    {
        e_2(3, 0);
        e_0_2(5, 2);
        e_0_0_2(1, 4);
    }

    private void wave4_3_5()
    {
        e_2(1, 0);
        e_0_2(2, 3);
        e_0_0_1(4);
    
    }
    private void wave4_4_5()
    {
        e_1(0);
        e_0_0_1(5);
        e_s_1(1);


    }
    private void wave4_5_5()
    {
        e_2(1, 5);
        e_0_0_1(2);

    }
    /// <summary>
    /// Six enemies. Wave 5 totals 6 + 5 + 4 + 5 + 2 = 22, giving 88 + 22 = 110.
    /// </summary>
    private void wave5_1_5()
    {
        e_3(0, 5, 1);
        e_0_2(2, 3);
        e_s_1(1);



    }

    private void wave5_2_5()
    {
        e_2(3, 0);
        e_0_1(5);
        e_0_0_2(3, 2);
    }

    private void wave5_3_5()
    {
        e_2(1, 0);
        e_0_1(2);
        e_0_0_1(4);

    }
    private void wave5_4_5()
    {
        e_2(0, 4);
        e_0_1(3);
        e_0_0_1(5);
        e_s_1(2);

    }
    private void wave5_5_5()
    {
        e_0_1(0);
        e_0_0_1(1);

    }
    /// <summary>
    /// Six enemies. The final wave totals 6 + 5 + 5 + 5 + 4 = 25, giving 111 + 25 = 136.
    /// </summary>
    private void wave6_1_5()
    {
        e_3(0, 5, 1);
        e_0_2(2, 3);
        e_s_1(4);


    }

    private void wave6_2_5()
    {
        e_2(3, 0);
        e_0_1(5);
        e_0_0_2(1, 4);
    }

    private void wave6_3_5()
    {
        e_2(3, 5);
        e_0_2(0, 4);
        e_0_0_1(3);

    }
    private void wave6_4_5()
    {
        e_2(0, 4);
        e_0_1(1);
        e_0_0_1(5);
        e_s_1(3);

    }
    private void wave6_5_5()
    {
        e_2(1, 5);
        e_0_1(0);
        e_0_0_1(2);

    }

    /// <summary>
    /// Six waves of 23, 24, 25, 26, 26 and 28 enemies, which give thresholds 24, 49, 75, 102, 129
    /// and 158. level7 runs this same method, which is why the finish branch also checks lvl.
    /// </summary>
    private void level6()
    {
        if (deads == 0)
        {
            if (start) //pressplay dah
            {
                deads++;
                start = false;

                // Wave 1 starts 9 s after the press instead of the 5 s used by every other wave.
                Invoke(nameof(wave1_1_6), 9f);
                Invoke(nameof(wave1_2_6), 34f);
                Invoke(nameof(wave1_3_6), 55f);
                Invoke(nameof(wave1_4_6), 75f);
                Invoke(nameof(wave1_5_6), 95f);
                Invoke(nameof(wave1_6_6), 105f);
            }
            else //sebelum press play
            {
                allow_click();
                canv_onplay.SetActive(false);
                canv_wave.SetActive(true);
                num_wave.text = "1";
            }
        }
        else if (deads == 24) //udah lebih dari 1 wave
        {
            if (start)
            {
                deads++;

                Move.energy += 15;
                start = false;
                Invoke(nameof(wave2_1_6), 5f);
                Invoke(nameof(wave2_2_6), 25f);
                Invoke(nameof(wave2_3_6), 45f);
                Invoke(nameof(wave2_4_6), 65f);
                Invoke(nameof(wave2_5_6), 85f);
                Invoke(nameof(wave2_6_6), 105f);


            }
            else //sebelum press play
            {
                allow_click();
                canv_onplay.SetActive(false);
                canv_wave.SetActive(true);
                num_wave.text = "2";
            }
        }
        else if (deads == 49)
        {
            if (start)
            {
                deads++;
                if (Move.energy <= 120)
                {
                    Move.energy += 20;
                }
                else
                {
                    Move.energy = 150;
                }
                start = false;
                Invoke(nameof(wave3_1_6), 5f);
                Invoke(nameof(wave3_2_6), 18f);
                Invoke(nameof(wave3_3_6), 38f);
                Invoke(nameof(wave3_4_6), 58f);
                Invoke(nameof(wave3_5_6), 75f);
                Invoke(nameof(wave3_6_6), 95f);


            }
            else //sebelum pressplay
            {
                allow_click();
                canv_onplay.SetActive(false);
                canv_wave.SetActive(true);
                num_wave.text = "3";
            }
        }
        else if (deads == 75)
        {
            if (start)
            {
                deads++;
                if (Move.energy <= 120)
                {
                    Move.energy += 20;
                }
                else
                {
                    Move.energy = 150;
                }
                start = false;
                Invoke(nameof(wave4_1_6), 5f);
                Invoke(nameof(wave4_2_6), 17f);


                Invoke(nameof(wave4_3_6), 37f);
                Invoke(nameof(wave4_4_6), 57f);
                Invoke(nameof(wave4_5_6), 73f);
                Invoke(nameof(wave4_6_6), 93f);

            }
            else //sebelum press play
            {
                allow_click();
                canv_onplay.SetActive(false);
                canv_wave.SetActive(true);
                num_wave.text = "4";
            }
        }
        else if (deads == 102)
        {
            if (start)
            {
                deads++;
                if (Move.energy <= 120)
                {
                    Move.energy += 20;
                }
                else
                {
                    Move.energy = 150;
                }
                start = false;
                Invoke(nameof(wave5_1_6), 5f);
                Invoke(nameof(wave5_2_6), 18f);
                Invoke(nameof(wave5_3_6), 30f);
                Invoke(nameof(wave5_4_6), 55f);
                Invoke(nameof(wave5_5_6), 75f);
                Invoke(nameof(wave5_6_6), 95f);


            }
            else //sebelum press play
            {
                allow_click();
                canv_onplay.SetActive(false);
                canv_wave.SetActive(true);
                num_wave.text = "5";
            }
        }
        else if (deads == 129)
        {
            if (start)
            {
                deads++;
                if (Move.energy <= 120)
                {
                    Move.energy += 20;
                }
                else
                {
                    Move.energy = 150;
                }
                start = false;
                Invoke(nameof(wave6_1_6), 5f);
                Invoke(nameof(wave6_2_6), 19f);
                Invoke(nameof(wave6_3_6), 39f);
                Invoke(nameof(wave6_4_6), 51f);
                Invoke(nameof(wave6_5_6), 71f);
                Invoke(nameof(wave6_6_6), 83f);
            }
            else //sebelum press play
            {
                allow_click();
                canv_onplay.SetActive(false);
                canv_wave.SetActive(true);
                num_wave.text = "6";
            }
        }
        // 158 = 130 + 28 enemies in wave 6. Level 7 goes on to its seventh wave there instead.
        else if (deads == 158 && lvl == 6)
        {
            canv_onplay.SetActive(false);
            finish.SetActive(true);
        }
    }

    /// <summary>
    /// Five enemies, using point 6. Wave 1 totals 5 + 4 + 3 + 4 + 3 + 4 = 23, giving 1 + 23 = 24.
    /// </summary>
    private void wave1_1_6()
    {

        e_2(5, 4);
        e_0_1(3);
        e_0_0_1(0);
        e_s_1(6);
    }

    private void wave1_2_6()
    {
        e_2(0, 3);
        e_0_1(4);
        e_0_0_1(6);

    }
    private void wave1_3_6()
    {
        e_1(0);
        e_0_1(3);
        e_0_0_1(6);

    }
    private void wave1_4_6()
    {
        e_2(0, 3);
        e_0_1(1);
        e_0_0_1(6);
    }
    private void wave1_5_6()
    {
        e_1(0);
        e_0_1(3);
        e_s_1(6);
    }
    private void wave1_6_6()
    {
        e_2(0, 3);
        e_0_1(4);
        e_0_0_1(6);

    }

    /// <summary>
    /// Uses point 7, so point needs at least eight entries in levels 6 and 7. Wave 2 has six groups
    /// of 4, giving 25 + 24 = 49.
    /// </summary>
    private void wave2_1_6()
    {
        e_2(7, 3);
        e_0_1(6);
        e_s_1(0);
    }

    private void wave2_2_6()
    {
        e_2(0, 6);
        e_0_1(7);
        e_0_0_1(3);


    }

    private void wave2_3_6()
    {
        e_1(0);
        e_0_2(3, 1);
        e_0_0_1(6);

    }
    private void wave2_4_6()
    {
        e_2(0, 3);
        e_0_1(4);
        e_0_0_1(6);

    }

    private void wave2_5_6()
    {
        e_2(0, 4);
        e_0_1(3);
        e_0_0_1(6);
    }

    private void wave2_6_6()
    {
   
        e_2(0, 3);
        e_0_0_1(6);
        e_s_1(5);

    }

    /// <summary>
    /// Four enemies. Wave 3 totals 4 + 5 + 5 + 3 + 4 + 4 = 25, giving 50 + 25 = 75.
    /// </summary>
    private void wave3_1_6()
    {
        e_2(7, 3);
        e_0_1(6);
        e_0_0_1(0);


    }

    private void wave3_2_6()
    {
        e_2(0, 6);
        e_0_1(7);
        e_0_0_1(3);
        e_s_1(1);

    }

    private void wave3_3_6()
    {
        e_2(6, 1);
        e_0_2(0, 7);
        e_0_0_1(3);

    }
    private void wave3_4_6()
    {
        e_2(0, 3);
        e_s_1(7);

    }

    private void wave3_5_6()
    {
        e_2(7, 0);
        e_0_1(6);
        e_s_1(3);
    }

    private void wave3_6_6()
    {
        e_2(7, 3);
        e_0_1(6);
        e_0_0_1(0);

    }

    /// <summary>
    /// Five enemies. Wave 4 totals 5 + 6 + 4 + 4 + 3 + 4 = 26, giving 76 + 26 = 102.
    /// </summary>
    private void wave4_1_6()
    {
        e_3(7, 3, 0);
        e_0_1(6);
        e_s_1(1);


    }

    private void wave4_2_6()
    {
        e_2(0, 6);
        e_0_2(7, 2);
        e_0_0_2(3, 4);
    }

    private void wave4_3_6()
    {
        e_2(6, 1);
        e_0_1(7);
        e_0_0_1(3);

    }
    private void wave4_4_6()
    {
        e_2(7, 3);
        e_0_1(6);
        e_0_0_1(0);

    }
    private void wave4_5_6()
    {
        e_1(0);
        e_0_1(3);
        e_0_0_1(6);

    }
    private void wave4_6_6()
    {
        e_2(0, 3);
        e_0_1(4);
        e_s_1(6);

    }

    /// <summary>
    /// Five enemies. Wave 5 totals 5 + 5 + 4 + 5 + 5 + 2 = 26, giving 103 + 26 = 129.
    /// </summary>
    private void wave5_1_6()
    {
        e_2(6, 1);
        e_0_2(0, 7);
        e_s_1(3);


    }

    private void wave5_2_6()
    {
        e_2(0, 6);
        e_0_1(7);
        e_0_0_2(3, 4);
    }

    private void wave5_3_6()
    {
        e_2(6, 1);
        e_0_1(7);
        e_0_0_1(3);

    }
    private void wave5_4_6()
    {
        e_3(7, 3, 4);
        e_0_1(6);
        e_0_0_1(0);

    }
    private void wave5_5_6()
    {
        e_2(0, 3);
        e_0_1(4);
        e_0_0_1(6);
        e_s_1(1);

    }
    private void wave5_6_6()
    {
        e_1(0);
        e_0_1(1);
    }

    /// <summary>
    /// Four enemies, the first group of the 28 that lead to 158.
    /// </summary>
    private void wave6_1_6()
    {
        e_2(6, 1);
        e_0_1(0);
        e_s_1(3);


    }

    private void wave6_2_6()
    {
        e_2(0, 6);
        e_0_1(7);
        e_0_0_2(3, 4);
    }
    private void wave6_3_6()
    {
        e_3(6, 1, 3);
        e_0_2(7, 4);
        e_0_0_1(0);

    }
    private void wave6_4_6()
    {
        e_2(7, 3);
        e_0_1(6);
        e_0_0_1(0);
        e_s_1(4);

    }
    private void wave6_5_6()
    {
        e_2(0, 3);
        e_0_1(4);
        e_0_0_2(6, 7);

    }
    private void wave6_6_6()
    {
        e_2(0, 2);
        e_0_1(1);
    }

    /// <summary>
    /// Reuses level6 for waves 1 to 6 and then adds a seventh. level6's finish branch also requires
    /// lvl == 6, so at 158 only the code below acts.
    /// </summary>
    private void level7()
    {
        level6();
        // Reached after level6's sixth wave. Its break shows Final, and the press schedules six
        // groups.
        if (deads == 158)
        {
            if (start) //pressplay dah
            {
                deads++;
                start = false;

                Invoke(nameof(wave7_1_7), 5f);
                Invoke(nameof(wave7_2_7), 18f);
                Invoke(nameof(wave7_3_7), 30f);
                Invoke(nameof(wave7_4_7), 55f);
                Invoke(nameof(wave7_5_7), 68f);
                Invoke(nameof(wave7_6_7), 90f);
            }
            else //sebelum press play
            {
                allow_click();
                canv_onplay.SetActive(false);
                canv_wave.SetActive(true);
                num_wave.text = "Final";
            }
        }
        // 188 = 159 + 29 enemies in wave 7 (5 + 5 + 4 + 4 + 5 + 6).
        else if (deads == 188)
        {
            canv_onplay.SetActive(false);
            finish.SetActive(true);
        }
    }

    /// <summary>
    /// Five enemies; pools 0 and 1 share point 0.
    /// </summary>
    private void wave7_1_7()
    {
        e_2(6, 0);
        e_0_2(0, 7);
        e_s_1(3);
    }

    private void wave7_2_7()
    {
        e_2(0, 6);
        e_0_1(7);
        e_0_0_2(3, 4);
    }

    private void wave7_3_7()
    {
        e_2(6, 1);
        e_0_1(2);
        e_0_0_1(3);

    }
    private void wave7_4_7()
    {
        e_2(7, 3);
        e_0_1(6);
        e_0_0_1(0);

    }
    private void wave7_5_7()
    {
        e_2(0, 3);
        e_0_1(4);
        e_0_0_2(6, 7);

    }
    private void wave7_6_7()
    {
        e_3(0, 2, 7);
        e_0_1(6);
        e_0_0_1(0);
        e_s_1(3);
    }

    /// <summary>
    /// Spawns one pool-0 enemy at point p1. The helpers below differ only in pool index and count:
    /// e_0_* use pool 1, e_0_0_* use pool 2, and e_s_* and e2_0_1 use pool 3.
    /// </summary>
    private void e_1(int p1)
    { 
        call_enemeny(0, p1);
    }
    private void e_2(int p1, int p2)
    {
        call_enemeny(0, p1);
        call_enemeny(0, p2);

    }
    private void e_3(int p1, int p2, int p3)
    {
        call_enemeny(0, p1);
        call_enemeny(0, p2);
        call_enemeny(0, p3);
    }

    private void e_0_1(int p1)
    {
        call_enemeny(1, p1);
    }
    private void e2_0_1(int p1)
    {
        call_enemeny(3, p1);
    }

    private void e_0_2(int p1, int p2)
    {
        call_enemeny(1, p1);
        call_enemeny(1, p2);

    }
    private void e_0_3(int p1, int p2, int p3)
    {
        call_enemeny(1, p1);
        call_enemeny(1, p2);
        call_enemeny(1, p3);
    }

    /// <summary>
    /// Mixed group in argument order: two pool-0 enemies, then one from pool 1 and one from pool 3.
    /// </summary>
    private void e_2_2(int p1, int p2, int p3, int p4)
    {
        call_enemeny(0, p1);
        call_enemeny(0, p2);
        call_enemeny(1, p3);
        call_enemeny(3, p4);
    }

    /// <summary>
    /// One pool-0 enemy followed by two from pool 1.
    /// </summary>
    private void e_1_2(int p1, int p2, int p3)
    {
        call_enemeny(0, p1);
        call_enemeny(1, p2);
        call_enemeny(1, p3);
    }

    private void e_0_0_1(int p1)
    {
        call_enemeny(2, p1);
    }
  
    private void e_0_0_2(int p1, int p2)
    {
        call_enemeny(2, p1);
        call_enemeny(2, p2);
    }

    private void e_0_0_3(int p1, int p2, int p3)
    {
        call_enemeny(2, p1);
        call_enemeny(2, p2);
        call_enemeny(2, p3);
    }
    private void e_s_1(int p1)
    {
        call_enemeny(3, p1);

    }
    private void e_s_2(int p1, int p2)
    {
        call_enemeny(3, p1);
        call_enemeny(3, p2);

    }
    private void e_s_3(int p1, int p2, int p3)
    {
        call_enemeny(3, p1);
        call_enemeny(3, p2);
        call_enemeny(3, p3);
    }

    /// <summary>
    /// Closes the 0.1 s just_clicked pulse that start_click opens.
    /// </summary>
    private void unclick()
    {
        Move.just_clicked = false;
    }
}

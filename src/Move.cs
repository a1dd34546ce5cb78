/*
 * Runs the play scene for three characters standing on a set of tap points. It spawns them, tracks
 * which point each one holds, moves or teleports the selected one when an empty point is tapped,
 * and changes the selection when a character is tapped or dies. Skill icons from char_manager go
 * onto the canvas with click handlers that spend the shared static energy and start
 * per-[character, slot] cooldowns; skill_timer counts these down and spell_cek redraws the icons
 * every physics step. Targeted skills take two taps: the button raises the area ring, and a later
 * tap handled by area_clicked or to_point finishes the cast. Button handlers raise just_clicked
 * briefly so the same tap is not also read as a ground tap, and Start must run move_point before
 * call_char.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class Move : MonoBehaviour
{
    //Titik buat pilih karakter
    public Transform[] point;
    /// <summary>
    /// Countdown label for each [character, slot], taken in inst_skill from the first child of that
    /// slot's unusable icon; spell_cek fills it while the cooldown runs.
    /// </summary>
    private Text[,] time_txt;

    //cara baru timer skill pake static
    public static int[,] skill_time;
    /// <summary>
    /// Four rows of [character, slot], written by skill_finder: row 0 knife rain, row 1 teleport,
    /// row 2 slowmo, row 3 powerup. They let the code that finishes a cast pass the right pair to
    /// time() to start that slot's cooldown.
    /// </summary>
    private int[,] skill_index;

    //cara ngefolow tanpa gameobject asli
    public Transform follow;

    //buat ngatur posisi energy bar
    public RectTransform energy_bar;
    /// <summary>
    /// Anchor for the energy bar; FixedUpdate places energy_bar at an x offset from this
    /// transform's position.
    /// </summary>
    public RectTransform enr;

    //Karakter dan array
    public GameObject blue;
    public GameObject area;
    public GameObject kunai;
    public GameObject tele_area;
    public GameObject teleport_ef;
    public GameObject slowmo_area;
    public GameObject speedy_ef;
    public GameObject armor_ef;
    public GameObject spike;
    public GameObject stop;
    public GameObject forward;
    public GameObject transparant;
    GameObject gr;
    GameObject tele_ef_ins;
    /// <summary>
    /// Index of the point that the blue marker currently sits on; to_blue puts a green marker back
    /// there before moving blue.
    /// </summary>
    int last_index;
    /// <summary>
    /// Point index held by character 0; last_char2 and last_char3 do the same for characters 1 and
    /// 2, and to_point and the death handling use them to free the old point.
    /// </summary>
    int last_char;
    int last_char2;
    int last_char3;
    /// <summary>
    /// Point index saved by point_clicked for click_delay, which reads it 0.05 s later.
    /// </summary>
    int dex;
    /// <summary>
    /// Character whose item panel is open, so char_item_close knows which panel to hide.
    /// </summary>
    int item_index;
    /// <summary>
    /// Seconds left before regen can be used again; 0 means ready.
    /// </summary>
    int regen_time;
    /// <summary>
    /// For each point, the marker object on it: the blue marker for the selected character's point
    /// and a pooled green marker for every other point.
    /// </summary>
    public static GameObject[] point_colored;
    /// <summary>
    /// For each point, the index (0 to 2) of the character standing there, or -1 when it is empty;
    /// click_delay uses it to tell a selection tap from a move tap.
    /// </summary>
    public static int[] char_dex;
    int selected_char;
    /// <summary>
    /// Character whose position the area ring follows while isarea is set.
    /// </summary>
    int area_char;
    /// <summary>
    /// Deaths handled so far; the game-over object is shown when it reaches 3.
    /// </summary>
    int deads;
    public static NavMeshAgent[] char_agents;
    public static Animator[] char_animators;
    /// <summary>
    /// Set once character 0's death has been handled (sekali2 and sekali3 for characters 1 and 2),
    /// so FixedUpdate handles each death only once and knows which characters are gone.
    /// </summary>
    bool sekali1;
    bool sekali2;
    bool sekali3;
    /// <summary>
    /// True while the area ring is up for a targeted skill; FixedUpdate then keeps the ring on
    /// area_char, and most taps or button presses clear it.
    /// </summary>
    bool isarea;
    /// <summary>
    /// When set, the next tap on an empty point within 20 units teleports the selected character
    /// instead of walking it.
    /// </summary>
    bool isteleport;
    bool islowmo;
    bool isfirerain;
    /// <summary>
    /// True while a placed slow field is active; FixedUpdate then calls slow_action every step.
    /// </summary>
    bool slowmo_on;
    bool ispowerup;

    //Energy char (berkurang kalo dipake skill)
    public static float energy;
    /// <summary>
    /// Centre of the slow field, written while an enemy is inside it and set to a fixed vector
    /// again when the field ends.
    /// </summary>
    public static Vector3 slowmo_pos;


    //nyimpen gameobject karakter
    public static GameObject[] created;

    /// <summary>
    /// Seconds elapsed in the current powerup, used for the progress bar's x scale.
    /// </summary>
    float powerup_t;

    /// <summary>
    /// World point of the last tap that hit a collider, written by Update and read by point_clicked
    /// and area_clicked.
    /// </summary>
    public static Vector3 click;

    public static GameObject[] exp_shoot_explosion = new GameObject[3];
    public static float[] damage_plus = new float[3];
    public static float[] range_list = new float[3];
    public static float[] health_plus = new float[3];
    public static float[] attspeed_plus = new float[3];

    public GameObject canva;
    public GameObject tutor_box;
    public GameObject over;
    public GameObject paused;
    public static bool test;

    public EZObjectPools.EZObjectPool green_pool;
    public EZObjectPools.EZObjectPool kunai_pool;
    EZObjectPools.EZObjectPool teleport_pool;

    /// <summary>
    /// EventTrigger of the skill icon that inst_skill has just instantiated. skill_finder adds its
    /// click entry to this field, so it must be set before skill_finder runs.
    /// </summary>
    EventTrigger et;

    /// <summary>
    /// Teleport target markers now shown; FixedUpdate hides any that end up more than 20 units from
    /// the selected character.
    /// </summary>
    List<GameObject> tele_actived = new List<GameObject>();
    List<GameObject> anim_enm = new List<GameObject>();
    /// <summary>
    /// Character whose agent unspeedy slows back down.
    /// </summary>
    byte speed_char;

    /// <summary>
    /// Raised by each button handler and cleared by unclick 0.1 to 0.2 s later. click_delay and
    /// area_clicked ignore taps while it is set, so a tap on a button is not also handled as a tap
    /// on the ground.
    /// </summary>
    public static bool just_clicked;
    public static GameObject skill_explosion;
    public RawImage regen_pic;

    public GameObject[] char_list;

    public static EZObjectPools.EZObjectPool[] explodes;
    /// <summary>
    /// Skill panel for each character; only the selected character's panel is meant to be shown.
    /// </summary>
    GameObject[] char_image;
    GameObject[] char_item;
    /// <summary>
    /// Two voice sources per character: one on the character's root and one on its child at index
    /// 1. sound_delay alternates between them.
    /// </summary>
    AudioSource[,] char_sound = new AudioSource[3, 2];
    /// <summary>
    /// For each character, which of its two sources sound_delay plays next (0 or 1).
    /// </summary>
    private int[] soundc = new int[3];
    /// <summary>
    /// Running x offset for laying out skill icons left of follow; spell_cek sets it to -15 and
    /// then lowers it by 120 for each icon it places.
    /// </summary>
    float pos_skill = -70f;

    public Text tutor_text;

    //Tampilin koin
    public Text coins_txt;
    public Text regen_timer;

    /// <summary>
    /// EventTrigger of each skill icon by [character, slot], filled by inst_skill.
    /// </summary>
    public static EventTrigger[,] et_list;

    /// <summary>
    /// First child of each toggle skill's icon, used as its progress bar.
    /// </summary>
    public static Transform speedy_progress;
    public static Transform armor_progress;
    public static Transform range_progress;
    Transform powerup_progress;

    public static AudioSource purchase_sound;
    public static AudioSource pick_sound;
    AudioSource click_sound;

    public static int coins;

    /// <summary>
    /// Usable and unusable icon for each [character, slot]; an entry is null where char_manager has
    /// no prefab for that slot.
    /// </summary>
    GameObject[,] skill_can;
    GameObject[,] skill_cant;

    void Start()
    {
        // The first two children of this object carry the purchase and pick sounds.
        purchase_sound = transform.GetChild(0).gameObject.GetComponent<AudioSource>();
        pick_sound = transform.GetChild(1).gameObject.GetComponent<AudioSource>();

        explodes = new EZObjectPools.EZObjectPool[6];
        char_image = new GameObject[3];
        char_item = new GameObject[3];
        skill_time = new int[3, 5];
        skill_index = new int[4, 2];
        time_txt = new Text[3, 5];
        skill_can = new GameObject[3, 5];

        char_agents = new NavMeshAgent[3];
        char_animators = new Animator[3];
        et_list = new EventTrigger[3, 5];

        skill_cant = new GameObject[3, 5];

        // Plays a voice line for the selected character every 8 seconds, starting now.
        InvokeRepeating("sound_delay", 0f, 8f);
       

        //Standar panjang karakter (3)
        point_colored = new GameObject[point.Length];
        char_dex = new int[point.Length];
        created = new GameObject[3];

        // move_point must run first: it fills point_colored, and call_char spawns the characters
        // at the first three of those markers.
        move_point();
        call_char();

        click_sound = GetComponent<AudioSource>();

        // The arrays inst_skill writes into (et_list, skill_can, skill_cant, time_txt) are
        // allocated above.
        inst_skill();
        // anim_enm now refers to the same list object as e_point.enm, not a copy.
        anim_enm = e_point.enm;
        for (int a = 0; a < 3; a++)
        {
            char_agents[a] = created[a].GetComponent<NavMeshAgent>();
            char_animators[a] = created[a].GetComponent<Animator>();
            GameObject image = Instantiate(char_manager.im_char[a]);
            GameObject item = Instantiate(char_manager.item[a]);
            item.transform.name = a.ToString();
            // Passing false keeps each prefab's local layout instead of keeping its world position
            // under the canvas.
            image.transform.SetParent(canva.transform, false);
            item.transform.SetParent(canva.transform, false);
            char_item[a] = item;

            char_sound[a, 0] = created[a].GetComponent<AudioSource>();
            char_sound[a, 1] = created[a].transform.GetChild(1).gameObject.GetComponent<AudioSource>();

            //Item close
            Transform item_close = item.transform.GetChild(0);

            //Skill Get
            Transform skill = image.transform.GetChild(1);

            EventTrigger ik, tri;
            EventTrigger.Entry ent;
            
            //Itemclick di klik
            ik = image.GetComponent<EventTrigger>();
            ent = new EventTrigger.Entry();
            ent.eventID = EventTriggerType.PointerClick;
            // A fresh copy of the loop index for each character. A lambda that captured a directly
            // would see the shared loop variable, which is 3 by the time any click happens.
            int idx = a;
            // Tapping the character's panel opens that character's item panel; the skill child
            // below does the same.
            ent.callback.AddListener((data) => { char_item_click(idx); });
            ik.triggers.Add(ent);

            //Itemclose di klik
            EventTrigger.Entry ick = new EventTrigger.Entry();
            ick.eventID = EventTriggerType.PointerClick;
            ik = item_close.gameObject.GetComponent<EventTrigger>();
            ick.callback.AddListener((data) => { char_item_close(); });
            ik.triggers.Add(ick);

            //Skill get di klik
            EventTrigger.Entry sk = new EventTrigger.Entry();
            sk.eventID = EventTriggerType.PointerClick;
            tri = skill.gameObject.GetComponent<EventTrigger>();
            sk.callback.AddListener((data) => { char_item_click(idx); });
            tri.triggers.Add(sk);
            char_image[a] = image;
        }

        // selected_char starts at 0, so character 0's panel is the one shown at first.
        char_image[0].SetActive(true);
        // Cooldowns and the regen timer count down once per second from here on.
        InvokeRepeating("skill_timer", 0f, 1f);
    }
    /// <summary>
    /// Keeps the ground point under a tap in click, which point_clicked and area_clicked read.
    /// </summary>
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            RaycastHit hit;
            // A tap that hits no collider leaves click at its last value.
            if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit))
            {
                click = hit.point;
            }
        }
    }
    void call_char()
    {
        // Each character is spawned on the marker that move_point placed for it, using its
        // prefab's own rotation.
        created[0] = Instantiate(char_list[0], point_colored[0].transform.position, char_list[0].transform.rotation);
        created[1] = Instantiate(char_list[1], point_colored[1].transform.position, char_list[1].transform.rotation);
        created[2] = Instantiate(char_list[2], point_colored[2].transform.position, char_list[2].transform.rotation);

        created[0].transform.name = "1";
        created[1].transform.name = "2";
        created[2].transform.name = "3";
    }
    /// <summary>
    /// Opens the item panel for the given character and slows the game to a tenth of normal speed.
    /// just_clicked stays raised until char_item_close schedules unclick.
    /// </summary>
    void char_item_click(int index)
    {
        just_clicked = true;
        item_index = index;
        transparant.SetActive(true);
        char_item[index].SetActive(true);
        Time.timeScale = 0.1f;
    }
    
    void char_item_close()
    {
        // Closing an item panel during the tutorial ends the tutorial and resets e_point's death
        // count.
        if (e_point.tutorialing)
        {
            e_point.tutorialing = false;
            e_point.deads = 0;
        }
        just_clicked = true;
        Invoke("unclick", 0.1f);
        char_item[item_index].SetActive(false);
        transparant.SetActive(false);
        // Closing returns to normal speed, so the fast-forward button is shown and the stop button
        // hidden to match.
        Time.timeScale = 1f;
        forward.SetActive(true);
        stop.SetActive(false);
    }
    /// <summary>
    /// Plays the selected character's next voice source and alternates between the two: soundc 0
    /// plays source 0 and becomes 1; the next call plays source 1, counts to 2 and wraps to 0.
    /// </summary>
    void sound_delay()
    {
        char_sound[selected_char, soundc[selected_char]].Play();
        soundc[selected_char]++;
        if (soundc[selected_char] == 2)
        {
            soundc[selected_char] = 0;
            
        }
    }
    void FixedUpdate()
    {
        if (isarea)
        {
            area_actived();
        }

        coins_txt.text = coins.ToString();

        //Mengatur posisi energy bar sesuai energy
        float fill = energy / 150f;
        // Maps energy onto a 362-unit bar slid left from enr by 562 minus the filled width. For
        // example, energy 75 gives fill 0.5, width 181 and shift 381; energy 150 gives shift 200;
        // energy 0 gives shift 562.
        float fill_width = fill * 362f;
        float shift = 562f - fill_width;
        energy_bar.position = new Vector3(enr.position.x - shift, enr.position.y);

        //Nenyimpen ke animator kl karakter jalan
        if (!character.dead_c1)
        {
            // The speed parameter is |vx| + |vz| over the ground, not the true magnitude.
            char_animators[0].SetFloat("speed", Mathf.Abs(char_agents[0].velocity.x) + Mathf.Abs(char_agents[0].velocity.z));
        }
        if (!character.dead_c2)
        {
            char_animators[1].SetFloat("speed", Mathf.Abs(char_agents[1].velocity.x) + Mathf.Abs(char_agents[1].velocity.z));
        }
        if (!character.dead_c3)
        {
            char_animators[2].SetFloat("speed", Mathf.Abs(char_agents[2].velocity.x) + Mathf.Abs(char_agents[2].velocity.z));
        }

        //Switch Ketika mati
        if (character.dead_c1 && !sekali1)
        {
            // Clearing the animator and created entry makes regen, heal, powerup and en_agent skip
            // this character from now on.
            char_animators[0] = null;
            deads++;
            if (deads == 3)
            {
                over.SetActive(true);
            }

            // If the dead character was selected, all skill icons and panels are hidden before the
            // selection moves.
            if (selected_char == 0)
            {
                reset_skill();
            }

            created[0] = null;
            // A selection on the dead character moves to a surviving one, and the blue marker
            // moves to that character's point; its panel is shown. If the other two are both
            // already dead, this still picks one of them, but the game is over by then.
            if (sekali2)
            {
                selected_char = 2;
                to_blue(last_char3);
                sekali1 = true;
                // The dead character's point is marked empty, so it can be chosen as a move target
                // again.
                char_dex[last_char] = -1;
            }
            else if (sekali3)
            {
                selected_char = 1;
                to_blue(last_char2);
                sekali1 = true;
                char_dex[last_char] = -1;
            }
            else
            {
                if (selected_char == 0)
                {
                    selected_char = 1;
                    to_blue(last_char2);
                }
                sekali1 = true;
                char_dex[last_char] = -1;
            }
            // The panel is shown for whichever character is selected after the switch, as long as
            // that character is still alive.
            if (created[selected_char] != null)
            {
                char_image[selected_char].SetActive(true);
            }
        }
        else if (character.dead_c2 && !sekali2)
        {
            char_animators[1] = null;
            deads++;
            if (deads == 3)
            {
                over.SetActive(true);
            }

            if (selected_char == 1)
            {
                reset_skill();
            }
            created[1] = null;
            if (sekali1)
            {
                selected_char = 2;
                to_blue(last_char3);
                sekali2 = true;
                char_dex[last_char2] = -1;
            }
            else if (sekali3)
            {
                selected_char = 0;
                to_blue(last_char);
                sekali2 = true;
                char_dex[last_char2] = -1;
            }
            else
            {
                if (selected_char == 1)
                {
                    selected_char = 0;
                    to_blue(last_char);
                }
                sekali2 = true;
                char_dex[last_char2] = -1;
            }
            if (created[selected_char] != null)
            {
                char_image[selected_char].SetActive(true);
            }
        }
        else if (character.dead_c3 && !sekali3)
        {
            deads++;
            char_animators[2] = null;
            if (deads == 3)
            {
                over.SetActive(true);
            }
            created[2] = null;
            if (selected_char == 2)
            {
                reset_skill();
            }
            if (sekali1)
            {
                selected_char = 1;
                to_blue(last_char2);
                sekali3 = true;
                char_dex[last_char3] = -1;
            }
            else if (sekali2)
            {
                selected_char = 0;
                to_blue(last_char);
                sekali3 = true;
                char_dex[last_char3] = -1;
            }
            else
            {
                if (selected_char == 2)
                {
                    selected_char = 0;
                    to_blue(last_char);
                }
                sekali3 = true;
                char_dex[last_char3] = -1;
            }
            if (created[selected_char] != null)
            {
                char_image[selected_char].SetActive(true);
            }
        }

        // While a slow field is placed, every physics step marks the enemies inside it.
        if (slowmo_on)
        {
            slow_action();
        }
        // Skill icons are laid out again every step, following energy, cooldowns and active
        // effects.
        spell_cek();
        if (tele_actived.Count != 0)
        {
            for (int i = 0; i < tele_actived.Count; i++)
            {
                // A teleport marker more than 20 units from the selected character is hidden,
                // matching the range teleport_area uses when it places markers.
                if (Vector3.Distance(created[selected_char].transform.position, tele_actived[i].transform.position) > 20f)
                {
                    tele_actived[i].SetActive(false);
                }
            }
        }
    }
    public void tohome()
    {
        // Clears e_point's shared state before scene 0 is loaded.
        e_point.reset_variable();
        SceneManager.LoadScene(0);
    }

    /// <summary>
    /// Runs once per second. Each nonzero cooldown drops by 1 and stops at 0. The regen icon turns
    /// grey and shows the seconds left while regen_time counts down, and turns white with the label
    /// hidden once it reaches 0.
    /// </summary>
    void skill_timer()
    {
        for (int a = 0; a < 3; a++)
        {
            for (int b = 0; b < 5; b++)
            {
                if (skill_time[a, b] > 0)
                {
                    skill_time[a, b]--;
                }
            }
        }
        if (regen_time == 0)
        {
            regen_timer.enabled = false;
            regen_pic.color = Color.white;
        }
        else
        {
            regen_time--;
            regen_pic.color = Color.grey;

            regen_timer.enabled = true;
            regen_timer.text = regen_time.ToString();
        }
    }
    /// <summary>
    /// Works only when its cooldown is 0. Each living character gains 40% of its "h" value in
    /// "darah" while "darah" is at or below "h"; if it is above, it is set back to "h". For
    /// example, h 200 and darah 100 give 180. The cooldown is then set to 100 ticks.
    /// </summary>
    public void regen()
    {
        just_clicked = true;
        Invoke("unclick", 0.1f);
        if (regen_time == 0)
        {
            for (int i = 0; i < char_animators.Length; i++)
            {
                if (char_animators[i] != null)
                {
                    float darah_normal = char_animators[i].GetFloat("h");
                    float added = darah_normal * 0.4f;
                    float darah_char = char_animators[i].GetFloat("darah");
                    if (darah_char <= darah_normal)
                    {
                        char_animators[i].SetFloat("darah", darah_char + added);
                    }
                    else
                    {
                        char_animators[i].SetFloat("darah", darah_normal);
                    }
                }
            }
            regen_time = 100;
        }
    }
    /// <summary>
    /// Clears the shared static state held here and in character, e_point and char_manager, and
    /// restores normal time scale.
    /// </summary>
    void reset_variable()
    {
        energy = 0;
        created = null;
        et_list = null;
        character.dead_c1 = false;
        character.dead_c2 = false;
        character.dead_c3 = false;
        character.explosion_pool = null;
        deads = 0;
        e_point.enm.Clear();
        e_point.enm_healthbar = null;
        e_point.tutorialing = false;
        e_point.green_circle = false;
        e_point.blue_circle = false;
        char_manager.skill = null;
        char_manager.skillc = null;
        char_manager.skill_cost = null;
        Time.timeScale = 1f;
    }
    /// <summary>
    /// Lays out the selected character's icons in slot order in a row 50 units above follow,
    /// starting 15 units left of it and spaced 120 apart, so three shown icons sit at -15, -135 and
    /// -255. A slot whose cost is 0 or less and whose cooldown is 0 gets no icon and takes no
    /// space.
    /// </summary>
    void spell_cek()
    {
        if (selected_char == 0 && !character.dead_c1)
        {
            pos_skill = -15;
            for (int i = 0; i < 5; i++)
            {


                if (skill_can[0, i] != null)
                {
                    // Toggle skills show their usable icon while their effect is running: speed
                    // while child 1 of the character is active, armor and range while child 0 is,
                    // and powerup while ispowerup is set. When the effect is not running, the slot
                    // falls through to the cooldown and cost checks.
                    if (skill_can[0,i].name == "sp_can(Clone)" && created[selected_char].transform.GetChild(1).gameObject.active)
                    {
                        skill_can[0, i].SetActive(true);
                        skill_can[0, i].transform.position = new Vector3(follow.position.x + pos_skill, follow.position.y + 50);
                        pos_skill -= 120;
                        skill_cant[0, i].SetActive(false);
                    }
                    else if (skill_can[0,i].name == "armor_can(Clone)" && created[selected_char].transform.GetChild(0).gameObject.active)
                    {
                        skill_can[0, i].SetActive(true);
                        skill_can[0, i].transform.position = new Vector3(follow.position.x + pos_skill, follow.position.y + 50);
                        pos_skill -= 120;
                        skill_cant[0, i].SetActive(false);
                    }
                    else if (skill_can[0,i].name == "range_can(Clone)" && created[selected_char].transform.GetChild(0).gameObject.active)
                    {
                        skill_can[0, i].SetActive(true);
                        skill_can[0, i].transform.position = new Vector3(follow.position.x + pos_skill, follow.position.y + 50);
                        pos_skill -= 120;

                        skill_cant[0, i].SetActive(false);
                    }
                    else if (skill_can[0,i].name == "powerup_can_(Clone)" && ispowerup)
                    {
                        skill_can[0, i].SetActive(true);
                        skill_can[0, i].transform.position = new Vector3(follow.position.x + pos_skill, follow.position.y + 50);
                        pos_skill -= 120;

                        skill_cant[0, i].SetActive(false);
                    }
                    else if (skill_time[0, i] == 0)
                    {
                        time_txt[0, i].enabled = false;
                        // The cost must be strictly below energy: with cost 25 and energy exactly
                        // 25, the unusable icon is shown.
                        if (char_manager.skill_cost[0, i] < energy && char_manager.skill_cost[0, i] > 0)
                        {
                            skill_can[0, i].SetActive(true);
                            skill_can[0, i].transform.position = new Vector3(follow.position.x + pos_skill, follow.position.y + 50);
                            pos_skill -= 120;

                            skill_cant[0, i].SetActive(false);
                        }
                        else if(char_manager.skill_cost[0, i] > 0)
                        {
                            skill_cant[0, i].SetActive(true);
                            skill_can[0, i].SetActive(false);
                            skill_cant[0, i].transform.position = new Vector3(follow.position.x + pos_skill, follow.position.y + 50);
                            pos_skill -= 120;
                        }
                    }
                    else
                    {
                        time_txt[0, i].enabled = true;
                        time_txt[0, i].text = skill_time[0, i].ToString();
                        skill_cant[0, i].SetActive(true);
                        skill_can[0, i].SetActive(false);
                        skill_cant[0, i].transform.position = new Vector3(follow.position.x + pos_skill, follow.position.y + 50);
                        pos_skill -= 120;
                    }

                    
                }
            }
        }
        else if (selected_char == 1 && !character.dead_c2)
        {
            pos_skill = -15;
            for (int i = 0; i < 5; i++)
            {
                if (skill_can[1, i] != null)
                {
                    if (skill_can[1, i].name == "speed_can_(Clone)" && created[selected_char].transform.GetChild(1).gameObject.active)
                    {
                        skill_can[1, i].SetActive(true);
                        skill_can[1, i].transform.position = new Vector3(follow.position.x + pos_skill, follow.position.y + 50);
                        pos_skill -= 120;

                        skill_cant[1, i].SetActive(false);
                    }
                    else if (skill_can[1,i].name == "armor_can(Clone)" && created[selected_char].transform.GetChild(0).gameObject.active)
                    {
                        skill_can[1, i].SetActive(true);
                        skill_can[1, i].transform.position = new Vector3(follow.position.x + pos_skill, follow.position.y + 50);
                        pos_skill -= 120;

                        skill_cant[1, i].SetActive(false);
                    }
                    else if (skill_can[1,i].name == "range_can(Clone)" && created[selected_char].transform.GetChild(0).gameObject.active)
                    {
                        skill_can[1, i].SetActive(true);
                        skill_can[1, i].transform.position = new Vector3(follow.position.x + pos_skill, follow.position.y + 50);
                        pos_skill -= 120;
                        skill_cant[1, i].SetActive(false);
                    }
                    else if (skill_can[1,i].name == "powerup_can_(Clone)" && ispowerup)
                    {
                        skill_can[1, i].SetActive(true);
                        skill_can[1, i].transform.position = new Vector3(follow.position.x + pos_skill, follow.position.y + 50);
                        pos_skill -= 120;

                        skill_cant[1, i].SetActive(false);
                    }
                    else if (skill_time[1, i] == 0)
                    {
                        time_txt[1, i].enabled = false;
                        if (char_manager.skill_cost[1, i] < energy && char_manager.skill_cost[1, i] > 0)
                        {
                            skill_can[1, i].SetActive(true);
                            skill_cant[1, i].SetActive(false);
                            skill_can[1, i].transform.position = new Vector3(follow.position.x + pos_skill, follow.position.y + 50);
                            pos_skill -= 120;
                        }
                        else if(char_manager.skill_cost[1, i] > 0)
                        {
                            skill_cant[1, i].SetActive(true);
                            skill_can[1, i].SetActive(false);
                            skill_cant[1, i].transform.position = new Vector3(follow.position.x + pos_skill, follow.position.y + 50);
                            pos_skill -= 120;
                        }
                    }
                    else
                    {
                        time_txt[1, i].enabled = true;
                        time_txt[1, i].text = skill_time[1, i].ToString();
                        skill_cant[1, i].SetActive(true);
                        skill_can[1, i].SetActive(false);
                        skill_cant[1, i].transform.position = new Vector3(follow.position.x + pos_skill, follow.position.y + 50);
                        pos_skill -= 120;
                    }
                }
            }
        }
        else if (selected_char == 2 && !character.dead_c3)
        {
            pos_skill = -15;
            for (int i = 0; i < 5; i++)
            {
                if (skill_can[2, i] != null)
                {
                     // Character 2's slots check only the powerup toggle before the cooldown and
                     // cost checks.
                     if (skill_can[2,i].name == "powerup_can_(Clone)" && ispowerup)
                    {
                        skill_can[2, i].SetActive(true);
                        skill_can[2, i].transform.position = new Vector3(follow.position.x + pos_skill, follow.position.y + 50);
                        pos_skill -= 120;

                        skill_cant[2, i].SetActive(false);
                    }
                    else if (skill_time[2, i] == 0)
                    {
                        time_txt[2, i].enabled = false;
                        if (char_manager.skill_cost[2, i] < energy && char_manager.skill_cost[2, i] > 0)
                        {
                            skill_can[2, i].SetActive(true);
                            skill_cant[2, i].SetActive(false);
                            skill_can[2, i].transform.position = new Vector3(follow.position.x + pos_skill, follow.position.y + 50);
                            pos_skill -= 120;
                        }
                        else if(char_manager.skill_cost[2, i] > 0)
                        {
                            skill_cant[2, i].SetActive(true);
                            skill_can[2, i].SetActive(false);
                            skill_cant[2, i].transform.position = new Vector3(follow.position.x + pos_skill, follow.position.y + 50);
                            pos_skill -= 120;
                        }
                    }
                    else
                    {
                        time_txt[2, i].enabled = true;
                        time_txt[2, i].text = skill_time[2, i].ToString();
                        skill_cant[2, i].SetActive(true);
                        skill_can[2, i].SetActive(false);
                        skill_cant[2, i].transform.position = new Vector3(follow.position.x + pos_skill, follow.position.y + 50);
                        pos_skill -= 120;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Hides every icon and every character panel. Wherever a slot has a usable icon it also sets
    /// that slot's unusable icon, so a slot needs both prefabs.
    /// </summary>
    void reset_skill()
    {
        for (int j = 0; j < 3; j++)
        {
            for (int i = 0; i < 5; i++)
            {
                if(skill_can[j,i] != null)
                {
                    skill_can[j, i].SetActive(false);
                    skill_cant[j, i].SetActive(false);
                }
            }
            char_image[j].SetActive(false);
        }
    }

    /// <summary>
    /// For each [character, slot], instantiates the usable and unusable icons that char_manager
    /// provides and places them on the canvas. Each usable icon's trigger is stored in et before
    /// skill_finder wires its click handler.
    /// </summary>
    void inst_skill()
    {
        for (int i = 0; i < 3; i++)
        {
            for (int j = 0; j < 5; j++)
            {
                if (char_manager.skill[i,j] != null)
                {
                    GameObject skill_ins = Instantiate(char_manager.skill[i, j]);
                    et = skill_ins.GetComponent<EventTrigger>();
                    et_list[i, j] = et;
                    // The names compared here and in skill_finder carry the "(Clone)" suffix that
                    // Instantiate adds to the prefab's name, so renaming a prefab breaks the
                    // match.
                    skill_finder(skill_ins.transform.name, i, j);
                    skill_ins.transform.SetParent(canva.transform, false);
                    skill_can[i, j] = skill_ins;
                    if(skill_ins.transform.name == "sp_can(Clone)")
                    {
                        speedy_progress = skill_ins.transform.GetChild(0);
                    }
                    else if(skill_ins.name == "armor_can(Clone)")
                    {
                        armor_progress = skill_ins.transform.GetChild(0);
                    }
                    else if (skill_ins.name == "powerup_can_(Clone)")
                    {
                        powerup_progress = skill_ins.transform.GetChild(0);
                        // A powerup icon starts a tick every second that advances its progress bar
                        // while a powerup runs.
                        InvokeRepeating("powerup_time", 0f, 1f);

                    }
                    else if (skill_ins.name == "range_can(Clone)")
                    {
                        range_progress = skill_ins.transform.GetChild(0);
                    }
                }
                if(char_manager.skillc[i,j] != null)
                {
                    GameObject skillc_ins = Instantiate(char_manager.skillc[i, j]);
                    skillc_ins.transform.SetParent(canva.transform, false);
                    skill_cant[i, j] = skillc_ins;
                    // The countdown text is the first child of the unusable icon.
                    time_txt[i, j] = skillc_ins.transform.GetChild(0).gameObject.GetComponent<Text>();
                }
            }
        }
    }
    /// <summary>
    /// Adds one click entry to the current icon's trigger, with listeners chosen by icon name, and
    /// records where knife rain, teleport, slowmo and powerup live so their cooldowns can start
    /// later. Heal's cooldown starts on the same click; the other skills start theirs when the cast
    /// finishes or the effect ends. An icon with any other name gets an entry with no listener.
    /// </summary>
    void skill_finder(string name, int a, int b)
    {
        EventTrigger.Entry ent = new EventTrigger.Entry();
        ent.eventID = EventTriggerType.PointerClick;
        if (name == "heal_can(Clone)")
        {
            ent.callback.AddListener((data) => { heal(); });
            ent.callback.AddListener((data) => { time(a, b); });
        }
        else if (name == "knife_rain_can(Clone)")
        {
            ent.callback.AddListener((data) => { knife_rain(); });
            skill_index[0, 0] = a; skill_index[0, 1] = b;
        }
        else if(name == "teleport_can(Clone)")
        {
            // One teleport marker per point, since teleport_area can mark every point in range.
            teleport_pool = EZObjectPools.EZObjectPool.CreateObjectPool(tele_area, "TEST", point.Length, false, true, false);
            tele_ef_ins = Instantiate(teleport_ef);
            ent.callback.AddListener((data) => { teleport(); });
            skill_index[1, 0] = a; skill_index[1, 1] = b;
        }
        else if(name == "slowmo_effect_can(Clone)")
        {
            ent.callback.AddListener((data) => { slowmo(); });
            // The slowmo_area field now holds a scene instance in place of the prefab; the same is
            // done for spike below.
            slowmo_area = Instantiate(slowmo_area);
            skill_index[2, 0] = a; skill_index[2, 1] = b;
        }
        else if (name == "powerup_can_(Clone)")
        {
            ent.callback.AddListener((data) => { powerup(); });
            skill_index[3, 0] = a; skill_index[3, 1] = b;
        }
        else if(name == "crystal_can(Clone)")
        {
            spike = Instantiate(spike);
            ent.callback.AddListener((data) => { spike_on(); });
        }
        et.triggers.Add(ent);
    }
    /// <summary>
    /// Point 0 gets the blue marker and character 0, points 1 and 2 get green markers and
    /// characters 1 and 2, and any further points get green markers and are marked empty. If the
    /// pool returns no object, that point's marker entry stays null.
    /// </summary>
    void move_point()
    {
        //Buat ngatur ada di titik apa titik yang pertama
        for (int i = 0; i < point.Length; i++)
        {
            if (i == 0)
            {
                blue.SetActive(true);
                blue.transform.position = new Vector3(point[i].position.x, point[i].position.y, point[i].position.z);
                last_index = 0;
                point_colored[i] = blue;
                char_dex[i] = 0;
                last_char = 0;
            }
            else if (i == 1)
            {
                char_dex[i] = 1;
                last_char2 = 1;
                
                if (green_pool.TryGetNextObject(new Vector3(point[i].position.x, point[i].position.y, point[i].position.z), transform.rotation, out gr))
                {
                    point_colored[i] = gr;

                }

            }
            else if (i == 2)
            {
                char_dex[i] = 2;
                last_char3 = 2;
                if (green_pool.TryGetNextObject(new Vector3(point[i].position.x, point[i].position.y, point[i].position.z), transform.rotation, out gr))
                {
                    point_colored[i] = gr;
                }
            }
            else
            {
                char_dex[i] = -1;
                if (green_pool.TryGetNextObject(new Vector3(point[i].position.x, point[i].position.y, point[i].position.z), transform.rotation, out gr))
                {
                    point_colored[i] = gr;

                }
            }

        }
    }

    /// <summary>
    /// Starts the countdown for a slot at the cooldown set for it in char_manager.skill_time.
    /// </summary>
    void time(int a, int b)
    {
        skill_time[a, b] = char_manager.skill_time[a, b];
    }

    /// <summary>
    /// Needs at least 35 energy. It spends 35 and adds 50 to "darah" on each living character; for
    /// example, 40 energy drops to 5.
    /// </summary>
    public void heal()
    {
        if (energy >= 35)
        {
            just_clicked = true;
            Invoke("unclick", 0.2f);
            energy -= 35;
            float darah_char;
            if (created[0] != null)
            {
                darah_char = char_animators[0].GetFloat("darah");
                char_animators[0].SetFloat("darah", darah_char + 50f);
            }
            if (created[1] != null)
            {
                darah_char = char_animators[1].GetFloat("darah");
                char_animators[1].SetFloat("darah", darah_char + 50f);
            }
            if (created[2] != null)
            {
                darah_char = char_animators[2].GetFloat("darah");
                char_animators[2].SetFloat("darah", darah_char + 50f);
            }
        }
    }
    /// <summary>
    /// Runs every second while a powerup is active; the bar's x scale is powerup_t / 10, so 5 s
    /// gives 0.5 and 10 s gives 1, which is when unpowerup ends the effect.
    /// </summary>
    void powerup_time()
    {
        if (ispowerup)
        {
            powerup_t++;
            powerup_progress.localScale = new Vector3(powerup_t / 10, 1f, 1f);
        }
    }
    /// <summary>
    /// Does nothing while a powerup is running. Otherwise it spends 25 energy, turns on "powerup"
    /// for each living character and ends the effect 10 s later. Energy is not checked here;
    /// spell_cek shows the clickable icon only when its cost is below energy, or while the powerup
    /// runs.
    /// </summary>
    void powerup()
    {
        just_clicked = true;
        Invoke("unclick", 0.1f);
        if (!ispowerup)
        {
            energy -= 25;
            ispowerup = true;
            if (created[0] != null)
            {
                char_animators[0].SetBool("powerup", true);
            }
            if (created[1] != null)
            {
                char_animators[1].SetBool("powerup", true);
            }
            if (created[2] != null)
            {
                char_animators[2].SetBool("powerup", true);
            }
            Invoke("unpowerup", 10f);
        }
    }
    /// <summary>
    /// The powerup's cooldown starts only when the effect ends, and the progress bar shrinks back
    /// to zero width.
    /// </summary>
    void unpowerup()
    {
        ispowerup = false;
        time(skill_index[3, 0], skill_index[3, 1]);
        if (created[0] != null)
        {
            char_animators[0].SetBool("powerup", false);
        }
        if (created[1] != null)
        {
            char_animators[1].SetBool("powerup", false);
        }
        if (created[2] != null)
        {
            char_animators[2].SetBool("powerup", false);
        }

        powerup_t = 0;
        powerup_progress.localScale = new Vector3(powerup_t, 1f, 1f);

    }

    /// <summary>
    /// Spends 30 energy, shows the armor effect 1 unit above the selected character for 0.6 s and
    /// sets that character's "50damage" flag.
    /// </summary>
    void dec_damage()
    {
        energy -= 30;
        just_clicked = true;
        Invoke("unclick", 0.1f);
        armor_ef.SetActive(true);
        armor_ef.transform.position = new Vector3(created[selected_char].transform.position.x, created[selected_char].transform.position.y + 1f, created[selected_char].transform.position.z);
        Invoke("uneffect", 0.6f);
        if (selected_char == 0)
        {
            char_animators[0].SetBool("50damage", true);
        }
        else if (selected_char == 1)
        {
            char_animators[1].SetBool("50damage", true);
        }
        else if (selected_char == 2)
        {
            char_animators[2].SetBool("50damage", true);
        }
    }

    /// <summary>
    /// Spends 30 energy and places the spike at the selected character's first child. Damage is
    /// dealt once, 0.3 s later, and the spike is hidden after 3 s.
    /// </summary>
    void spike_on()
    {
        just_clicked = true;
        Invoke("unclick", 0.1f);
        energy -= 30;
        spike.SetActive(true);
        spike.transform.position = created[selected_char].transform.GetChild(0).position;
        spike.transform.rotation = created[selected_char].transform.GetChild(0).rotation;
        Invoke("spike_off", 3f);
        Invoke("spike_dam", 0.3f);
    }
    /// <summary>
    /// Every enemy in spike_detect.spike_enm at that moment is stunned and loses 10 "health".
    /// </summary>
    void spike_dam()
    {
        for (int i = 0; i < spike_detect.spike_enm.Count; i++)
        {
            Animator enm_animator = spike_detect.spike_enm[i].GetComponent<Animator>();
            enm_animator.SetBool("stunt", true);
            float darah_enm = enm_animator.GetFloat("health");
            enm_animator.SetFloat("health", darah_enm - 10f);
        }
        
    }
    void spike_off()
    {
        spike.SetActive(false);
    }

    void uneffect()
    {
        armor_ef.SetActive(false);
    }
    /// <summary>
    /// Removes a speed boost: the agent of speed_char loses 4 speed and 5 acceleration.
    /// </summary>
    void unspeedy()
    {
        speedy_ef.SetActive(false);
        if (speed_char == 0)
        {
            char_agents[0].speed = char_agents[0].speed - 4f;
            char_agents[0].acceleration -= 5;
        }
        else if (speed_char == 1)
        {
            char_agents[1].speed = char_agents[1].speed - 4f;
            char_agents[1].acceleration -= 5;
        }
        else if (speed_char == 2)
        {
            char_agents[2].speed = char_agents[2].speed - 4f;
            char_agents[2].acceleration -= 5;
        }
    }
    /// <summary>
    /// Any enemy within 3 units of the slow field's centre gets "slowed" set; this method does not
    /// clear the flag when the enemy leaves.
    /// </summary>
    void slow_action()
    {
        foreach (GameObject enm in e_point.enm)
        {
            float jarak = Vector3.Distance(slowmo_area.transform.position, enm.transform.position);
            if (jarak < 3f)
            {
                Animator sanim = enm.GetComponent<Animator>();
                sanim.SetBool("slowed", true);
                slowmo_pos = slowmo_area.transform.position;
            }
        }
    }
    /// <summary>
    /// Works as a toggle. If a targeting ring is already up, for any skill, it is dropped.
    /// Otherwise fire-rain targeting starts around the selected character. The tutorial prompt
    /// appears while the "fire_rain" pref is 0, which GetInt also returns when the key has never
    /// been saved.
    /// </summary>
    public void knife_rain()
    {
        just_clicked = true;
        Invoke("unclick", 0.1f);
        if (isarea)
        {
            if(PlayerPrefs.GetInt("fire_rain") == 0)
            {
                tutor_box.SetActive(false);
            }
            isarea = false;
            area.SetActive(false);
            isfirerain = false;
        }
        else
        {
            if (PlayerPrefs.GetInt("fire_rain") == 0)
            {
                tutor_box.SetActive(true);
                tutor_text.text = "Click Inside The Blue Area";
            }
            area_char = selected_char;
            isarea = true;
            isfirerain = true;
            
            area.SetActive(true);
        }
    }
    public void area_clicked()
    {
        // A tap counts only if no button was pressed in the last moment and it lands within 7
        // units of the ring's centre.
        if (!just_clicked && Vector3.Distance(area.transform.position, click) < 7f)
        {
            if (isfirerain && energy >= 25)
            {
                isfirerain = false;
                energy -= 25;
                time(skill_index[0, 0], skill_index[0, 1]);
                

                if (PlayerPrefs.GetInt("fire_rain") == 0)
                {
                    tutor_box.SetActive(false);
                }
                // After the first real cast the prompt is never shown again.
                PlayerPrefs.SetInt("fire_rain", 1);
                GameObject kunai_ins;
                // The kunai is spawned 12 units above the tap point and turned to face down.
                if (kunai_pool.TryGetNextObject(new Vector3(click.x, click.y + 12, click.z),
                    transform.rotation, out kunai_ins))
                {
                    kunai_ins.transform.eulerAngles = new Vector3(-180, 0, 0);
                }
            }
            else if (islowmo && energy >= 25)
            {
                energy -= 25;
                islowmo = false;
                slowmo_on = true;
                slowmo_area.SetActive(true);
                slowmo_area.transform.position = click;
                // The slow field stays for 30 s; its cooldown starts only when unslomo runs.
                Invoke("unslomo", 30f);
            }
            // Any accepted tap closes the ring, even when there was too little energy to cast.
            isarea = false;
            area.SetActive(false);
        }


    }

    void unslomo()
    {
        slowmo_area.SetActive(false);
        slowmo_on = false;
        slowmo_pos = new Vector3(0f, 0f, 220.297f);
        time(skill_index[2, 0], skill_index[2, 1]);
    }
    /// <summary>
    /// Needs more than 10 energy. A second press cancels targeting. Otherwise teleport targeting
    /// starts: markers appear on points within 20 units of the selected character, and to_point
    /// performs the jump. The area ring object itself is not shown for teleport.
    /// </summary>
    public void teleport()
    {
        just_clicked = true;
        Invoke("unclick", 0.1f);
        if (energy > 10)
        {
            if (isarea)
            {
                isarea = false;
                area.SetActive(false);
                isfirerain = false;
                tele_ef_ins.SetActive(false);
                isteleport = false;
                tele_unset();
            }
            else
            {
                isarea = true;
                tele_ef_ins.SetActive(false);
                isteleport = true;
                if (selected_char == 0)
                {
                    teleport_work(0);
                }
                else if (selected_char == 1)
                {
                    teleport_work(1);
                }
                else if (selected_char == 2)
                {
                    teleport_work(2);
                }
            }
        }
    }
    void teleport_work(int index)
    {
        teleport_area(index);
    }
    void teleport_area(int index)
    {
        GameObject tele_ins;
        for (int i = 0; i < point.Length; i++)
        {
            if (Vector3.Distance(created[index].transform.position, point[i].position) < 20f)
            {
                // Markers sit 0.05 units above the point and are tilted 90 degrees on x to lie
                // flat.
                if (teleport_pool.TryGetNextObject(new Vector3(point[i].position.x, point[i].position.y + 0.05f, point[i].position.z),
                    transform.rotation, out tele_ins))
                {
                    tele_ins.transform.eulerAngles = new Vector3(90, 0, 0);
                    tele_actived.Add(tele_ins);

                }
            }
        }
        
    }
    void tele_unset()
    {
        for (int i = 0; i < tele_actived.Count; i++)
        {
            tele_actived[i].SetActive(false);
        }
        tele_actived.Clear();
    }
    /// <summary>
    /// Ignored while a slow field is already active; otherwise it toggles slowmo targeting around
    /// the selected character.
    /// </summary>
    void slowmo()
    {
        if (!slowmo_area.active)
        {
            just_clicked = true;
            Invoke("unclick", 0.1f);
            if (isarea)
            {
                isarea = false;
                area.SetActive(false);
                islowmo = false;
                isfirerain = false;
            }
            else
            {
                area_char = selected_char;
                isarea = true;
                islowmo = true;
                area.SetActive(true);
                
            }
        }
    }
    /// <summary>
    /// Keeps the ring 0.2 units above the character it belongs to.
    /// </summary>
    void area_actived()
    {
        area.transform.position = new Vector3(created[area_char].transform.position.x, created[area_char].transform.position.y + 0.2f, created[area_char].transform.position.z);
    }

    public void point_clicked(int index)
    {
        
        // Only taps within 7 units of the point count. The 0.05 s delay lets click_delay see
        // just_clicked if the same tap pressed a button.
        if (Vector3.Distance(point[index].transform.position, click) < 7f)
        {
            dex = index;
            Invoke("click_delay", 0.05f);
        }
    }
    void click_delay()
    {
        if (!just_clicked)
        {
            int cdex = char_dex[dex];
            // A tap on a point held by a character selects that character; a tap on an empty point
            // sends the selected character there.
            if (cdex == 0 || cdex == 1 || cdex == 2)
            {
                click_sound.Play();
                if (cdex != selected_char)
                {
                    // Tapping another character after green_circle has been set also sets
                    // e_point.blue_circle.
                    if (e_point.green_circle)
                    {
                        e_point.blue_circle = true;
                    }
                    reset_skill();
                    selected_char = cdex;
                    char_image[selected_char].SetActive(true);
                    to_blue(dex);
                }
            }
            else
            {
                click_sound.Play();
                to_point(dex);
            }
        }
        
    }

    /// <summary>
    /// Turns the agents of all living characters back on after a teleport has disabled one of them.
    /// </summary>
    void en_agent()
    {
        if (created[0] != null)
        {
            char_agents[0].enabled = true;
        }
        if(created[1] != null)
        {
            char_agents[1].enabled = true;
        }
        if(created[2] != null)
        {
            char_agents[2].enabled = true;
        }
    }
    void to_point(int index)
    {

        // A teleport happens only when teleport targeting is on and the point is within 20 units
        // of the selected character; any other tap walks the character with its agent.
        if (isteleport && Vector3.Distance(created[selected_char].transform.position, point[index].position) < 20f)
        {
            tele_ef_ins.SetActive(true);
            time(skill_index[1, 0], skill_index[1, 1]);
            tele_ef_ins.transform.position = point[index].position;
            isteleport = false;
            energy -= 10;
            // The agent is turned off while the transform jumps and turned back on 0.05 s later,
            // so it picks up from the new position.
            created[selected_char].transform.position = point[index].position;
            if (selected_char == 0)
            {
                char_agents[0].enabled = false;
            }
            else if (selected_char == 1)
            {
                char_agents[1].enabled = false;
            }
            else if (selected_char == 2)
            {
                char_agents[2].enabled = false;
            }
            Invoke("en_agent", 0.05f);
            Invoke("unsmoke", 2f);
        }
        else
        {
            if (isarea)
            {
                isarea = false;
                area.SetActive(false);
                isfirerain = false;
                tele_ef_ins.SetActive(false);
                isteleport = false;
                tele_unset();
            }
            if (selected_char == 0)
            {
                char_agents[0].SetDestination(point[index].position);
            }
            else if (selected_char == 1)
            {
                char_agents[1].SetDestination(point[index].position);
            }
            else if (selected_char == 2)
            {
                char_agents[2].SetDestination(point[index].position);
            }
        }
        // The target point is claimed at once, even while the character is still walking. For
        // example, character 1 moving from point 4 to point 6 sets char_dex[4] to -1, char_dex[6]
        // to 1 and last_char2 to 6.
        if (selected_char == 0)
        {
            char_dex[last_char] = -1;
            char_dex[index] = 0;
            last_char = index;
        }
        else if (selected_char == 1)
        {
            char_dex[last_char2] = -1;
            char_dex[index] = 1;
            last_char2 = index;
        }
        else if (selected_char == 2)
        {
            char_dex[last_char3] = -1;
            char_dex[index] = 2;
            last_char3 = index;
        }

        tele_unset();
        to_blue(index);
        e_point.green_circle = true;

    }
    void unsmoke()
    {
        tele_ef_ins.SetActive(false);
    }
    /// <summary>
    /// Moves the blue marker to the given point and cancels any targeting. A green marker from the
    /// pool fills the point the blue marker leaves, and the green marker on the new point is
    /// hidden.
    /// </summary>
    void to_blue(int index)
    {
        if (isarea)
        {
            isarea = false;
            area.SetActive(false);
            isfirerain = false;
            isteleport = false;
            tele_unset();
        }
        if (green_pool.TryGetNextObject(new Vector3(blue.transform.position.x, blue.transform.position.y, blue.transform.position.z), transform.rotation, out gr))
        {
            point_colored[last_index] = gr;
        }
        point_colored[index].SetActive(false);
        blue.transform.position = new Vector3(point[index].position.x, point[index].position.y, point[index].position.z);
        point_colored[index] = blue;
        last_index = index;
    }
    void unclick()
    {
        just_clicked = false;
    }

    public void fast_forward()
    {
        just_clicked = true;
        Invoke("unclick", 0.2f);
        // Speed changes are ignored while paused (time scale 0).
        if (Time.timeScale > 0)
        {
            Time.timeScale = 3f;
            forward.SetActive(false);
            stop.SetActive(true);
        }
    }
    public void stop_forward()
    {
        just_clicked = true;
        Invoke("unclick", 0.2f);
        if (Time.timeScale > 0)
        {
            Time.timeScale = 1f;
            forward.SetActive(true);
            stop.SetActive(false);
        }
    }
    /// <summary>
    /// Toggles pause. Unpausing always returns to normal speed with the fast-forward button shown,
    /// even if the game was fast-forwarded before pausing.
    /// </summary>
    public void pause()
    {
        just_clicked = true;
        Invoke("unclick", 0.2f);
        if (Time.timeScale > 0)
        {
            Time.timeScale = 0f;
            paused.SetActive(true);
        }
        else
        {
            paused.SetActive(false);
            Time.timeScale = 1;
            forward.SetActive(true);
            stop.SetActive(false);
        }
    }
}

/*
 * Runs an upgrade shop for one character. The GameObject's name, parsed as an integer, picks the
 * character row chr, and each skill column keeps a progress value in lvl. Clicking a box calls a
 * selector such as range_mm or attack_tank. The selector moves the frame onto the box and shows
 * its effect text; if the box is the next one to buy, it also shows the price, stores the index in
 * idx and shows the button. The button's purchase looks up box[idx] by name, charges Move.coins,
 * applies the stat change to Move or char_manager statics, then calls warna_putih and the selector
 * for index + 4 so the next tier opens.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Lean.Touch;

public class item_board : MonoBehaviour {
	/// <summary>
	/// Highlight that click_mark moves onto the box that was clicked last.
	/// </summary>
	public Transform frame;
	/// <summary>
	/// The buy button: shown only while the selected box is the next tier to buy, and hidden after
	/// each purchase.
	/// </summary>
	public GameObject button;
	Animator[] char_anim;
	/// <summary>
	/// Upgrade boxes, four per tier, so index / 4 is the tier and index + 4 is the same skill one
	/// tier up; purchase matches on their GameObject names, so a renamed box falls through every
	/// branch and buys nothing.
	/// </summary>
	public GameObject[] box;
	/// <summary>
	/// Effect texts indexed like box; Start turns each '*' into a line break before any selector
	/// shows them.
	/// </summary>
	public string[] eff;
	/// <summary>
	/// Static, so it is shared by every instance, and each Start resets all three entries to zero.
	/// </summary>
	public static float[] range;
	/// <summary>
	/// cost shows the price of the selected box and effect shows its eff text.
	/// </summary>
	public Text cost, effect, effect2;
	/// <summary>
	/// chr is the character row taken from the GameObject name; idx is the box last offered for
	/// sale, which purchase reads.
	/// </summary>
	int chr, idx;
	RawImage rawImg;
	/// <summary>
	/// Per character and skill column, the highest box index that may be opened: it starts at 3 and
	/// grows by 4 per purchase, giving 3, 7, 11 and 15.
	/// </summary>
	int[,] lvl;
	public byte alpha = 255;

	/// <summary>
	/// int.Parse throws unless the GameObject name is a number, and lvl has three rows, so the name
	/// must be 0, 1 or 2. Setting every column to 3 opens boxes 0 to 3, the first tier of each
	/// skill.
	/// </summary>
	private void Start () {
		range = new float[3];
		char_anim = new Animator[3];
		range [0] = 0f;
		range [1] = 0f;
		range [2] = 0f;
		lvl = new int[3,4];
		chr = int.Parse (transform.name);
		lvl [chr, 0] = 3;
		lvl [chr, 1] = 3;
		lvl [chr, 2] = 3;
		lvl [chr, 3] = 3;
		for (int i = 0; i < eff.Length; i++) {
			eff [i] = eff [i].Replace ("*", System.Environment.NewLine);
		}
	}

	void Awake ()
	{
	}

	/// <summary>
	/// Each branch charges only if the coins cover its price, so a short balance leaves everything
	/// unchanged and the button still shown. On success, warna_putih runs before the selector for
	/// idx + 4 because it raises lvl. Example: if speed_1_mm is box 1, buying it sets lvl[chr,1] to
	/// 7, then speed_mm(5) finds 7 - 5 = 2 and offers tier 2 at 350.
	/// </summary>
	public void purchase () {
		if (box [idx].name == "speed_1_mm") {
			if (Move.coins >= 250) {
				Move.purchase_sound.Play ();
				Move.coins -= 250;
				speed_item (1f);
				warna_putih (box [idx + 4].transform.GetChild (0), 1);
				speed_mm (idx + 4);
			}
		} else if (box [idx].name == "speed_2_mm") {
			if (Move.coins >= 350) {
				Move.purchase_sound.Play ();
				Move.coins -= 350;
				speed_item (1.5f);
				warna_putih (box [idx + 4].transform.GetChild (0), 1);
				speed_mm (idx + 4);
			}
		} else if (box [idx].name == "speed_3_mm") {
			if (Move.coins >= 500) {
				Move.purchase_sound.Play ();
				Move.coins -= 500;
				speed_item (2f);
				// Tier 3 has no box above it, so no image is tinted and no selector is called; the
				// button stays hidden.
				warna_putih (null, 1);
			}
		} else if (box [idx].name == "range_1_mm") {
			if (Move.coins >= 300) {
				Move.purchase_sound.Play ();
				Move.coins -= 300;
				// Range adds to the current value, so the tiers stack: 2 + 2.5 + 3.5 gives 8 in
				// total.
				Move.range_list [chr] += 2f;
				warna_putih (box [idx + 4].transform.GetChild (0), 0);
				range_mm (idx + 4);
			}
		} else if (box [idx].name == "range_2_mm") {
			if (Move.coins >= 400) {
				Move.purchase_sound.Play ();
				Move.coins -= 400;
				Move.range_list [chr] += 2.5f;
				warna_putih (box [idx + 4].transform.GetChild (0), 0);
				range_mm (idx + 4);
			}
		} else if (box [idx].name == "range_3_mm") {
			if (Move.coins >= 550) {
				Move.purchase_sound.Play ();
				Move.coins -= 550;
				Move.range_list [chr] += 3.5f;
				warna_putih (null, 0);
			}
		} else if (box [idx].name == "armor_1_mm") {
			if (Move.coins >= 300) {
				Move.purchase_sound.Play ();
				Move.coins -= 300;
				armor_tank (5, 10);
				warna_putih (box [idx + 4].transform.GetChild (0), 2);
				armor_mm (idx + 4);
			}
		} else if (box [idx].name == "armor_2_mm") {
			if (Move.coins >= 400) {
				Move.purchase_sound.Play ();
				Move.coins -= 400;
				armor_tank (10, 25);
				warna_putih (box [idx + 4].transform.GetChild (0), 2);
				armor_mm (idx + 4);
			}
		} else if (box [idx].name == "armor_3_mm") {
			if (Move.coins >= 550) {
				Move.purchase_sound.Play ();
				Move.coins -= 550;
				armor_tank (15, 45);
				warna_putih (null, 2);
			}
		}
		else if (box [idx].name == "damage_1_mm") {
			if (Move.coins >= 250) {
				Move.purchase_sound.Play ();
				Move.coins -= 250;
				// Damage is assigned, not added, so each tier replaces the last and the bonus ends
				// at 6 after tier 3.
				Move.damage_plus [chr] = 1.5f;
				warna_putih (box [idx + 4].transform.GetChild (0), 3);
				damage_mm (idx + 4);
			}
		} else if (box [idx].name == "damage_2_mm") {
			if (Move.coins >= 350) {
				Move.purchase_sound.Play ();
				Move.coins -= 350;
				Move.damage_plus [chr] = 3.5f;
				warna_putih (box [idx + 4].transform.GetChild (0), 3);
				damage_mm (idx + 4);
			}
		} else if (box [idx].name == "damage_3_mm") {
			if (Move.coins >= 500) {
				Move.purchase_sound.Play ();
				Move.coins -= 500;
				Move.damage_plus [chr] = 6f;
				warna_putih (null, 3);
			}
		}
		else if (box [idx].name == "attack1_tank") {
			if (Move.coins >= 250) {
				Move.purchase_sound.Play ();
				Move.coins -= 250;
				Move.damage_plus [chr] = 2f;
				warna_putih (box [idx + 4].transform.GetChild (0), 0);
				attack_tank (idx + 4);
			}
		} else if (box [idx].name == "attack2_tank") {
			if (Move.coins >= 350) {
				Move.purchase_sound.Play ();
				Move.coins -= 350;
				Move.damage_plus [chr] = 2.5f;
				warna_putih (box [idx + 4].transform.GetChild (0), 0);
				attack_tank (idx + 4);
			}
		} else if (box [idx].name == "attack3_tank") {
			if (Move.coins >= 500) {
				Move.purchase_sound.Play ();
				Move.coins -= 500;
				Move.damage_plus [chr] = 3.5f;
				warna_putih (null, 0);
			}
		}
		else if (box [idx].name == "speed1_tank") {
			if (Move.coins >= 250) {
				Move.purchase_sound.Play ();
				Move.coins -= 250;
				speed_item (0.5f);
				warna_putih (box [idx + 4].transform.GetChild (0), 1);
				speed_tank (idx + 4);
			}
		} else if (box [idx].name == "speed2_tank") {
			if (Move.coins >= 350) {
				Move.purchase_sound.Play ();
				Move.coins -= 350;
				speed_item (1f);
				warna_putih (box [idx + 4].transform.GetChild (0), 1);
				speed_tank (idx + 4);
			}
		} else if (box [idx].name == "speed3_tank") {
			if (Move.coins >= 500) {
				Move.purchase_sound.Play ();
				Move.coins -= 500;
				speed_item (1.5f);
				warna_putih (null, 1);
			}
		}
		else if (box [idx].name == "armor1_tank") {
			if (Move.coins >= 300) {
				Move.purchase_sound.Play ();
				Move.coins -= 300;
				armor_tank (5, 40);
				warna_putih (box [idx + 4].transform.GetChild (0), 2);
				// With one argument this is the selector overload of armor_tank, not the stat
				// overload called two lines above.
				armor_tank (idx + 4);
			}
		} else if (box [idx].name == "armor2_tank2") {
			if (Move.coins >= 400) {
				Move.purchase_sound.Play ();
				Move.coins -= 400;
				armor_tank (10, 100);
				warna_putih (box [idx + 4].transform.GetChild (0), 2);
				armor_tank (idx + 4);
			}
		} else if (box [idx].name == "armor3_tank") {
			if (Move.coins >= 550) {
				Move.purchase_sound.Play ();
				Move.coins -= 550;
				armor_tank (20, 180);
				warna_putih (null, 2);
			}
		}
		else if (box [idx].name == "att_speed1_tank") {
			if (Move.coins >= 300) {
				Move.purchase_sound.Play ();
				Move.coins -= 300;
				// Attack speed adds up across the tiers: 1.5 + 2 + 3 gives 6.5 in total.
				Move.attspeed_plus [chr] += 1.5f;
				warna_putih (box [idx + 4].transform.GetChild (0), 3);
				attspeed_tank (idx + 4);
			}
		} else if (box [idx].name == "att_speed2_tank") {
			if (Move.coins >= 400) {
				Move.purchase_sound.Play ();
				Move.coins -= 400;
				Move.attspeed_plus [chr] += 2f;
				warna_putih (box [idx + 4].transform.GetChild (0), 3);
				attspeed_tank (idx + 4);
			}
		} else if (box [idx].name == "att_speed3_tank") {
			if (Move.coins >= 550) {
				Move.purchase_sound.Play ();
				Move.coins -= 550;
				Move.attspeed_plus [chr] += 3f;
				warna_putih (null, 3);
			}
		}
		else if (box [idx].name == "attack1_mage") {
			if (Move.coins >= 250) {
				Move.purchase_sound.Play ();
				Move.coins -= 250;
				Move.damage_plus [chr] = 2f;
				warna_putih (box [idx + 4].transform.GetChild (0), 0);
				attack_mage (idx + 4);
			}
		} else if (box [idx].name == "attack2_mage") {
			if (Move.coins >= 350) {
				Move.purchase_sound.Play ();
				Move.coins -= 350;
				Move.damage_plus [chr] = 2.5f;
				warna_putih (box [idx + 4].transform.GetChild (0), 0);
				attack_mage (idx + 4);
			}
		} else if (box [idx].name == "attack3_mage") {
			if (Move.coins >= 500) {
				Move.purchase_sound.Play ();
				Move.coins -= 500;
				Move.damage_plus [chr] = 3.5f;
				warna_putih (null, 0);
			}
		}
		else if (box [idx].name == "speed1_mage") {
			if (Move.coins >= 250) {
				Move.purchase_sound.Play ();
				Move.coins -= 250;
				speed_item (1f);
				warna_putih (box [idx + 4].transform.GetChild (0), 1);
				speed_mage (idx + 4);
			}
		} else if (box [idx].name == "speed2_mage") {
			if (Move.coins >= 350) {
				Move.purchase_sound.Play ();
				Move.coins -= 350;
				speed_item (1.5f);
				warna_putih (box [idx + 4].transform.GetChild (0), 1);
				speed_mage (idx + 4);
			}
		} else if (box [idx].name == "speed3_mage") {
			if (Move.coins >= 500) {
				Move.purchase_sound.Play ();
				Move.coins -= 500;
				speed_item (2f);
				warna_putih (null, 1);
			}
		}
		else if (box [idx].name == "CD1_mage") {
			if (Move.coins >= 300) {
				Move.purchase_sound.Play ();
				Move.coins -= 300;
				// cd_red lowers skill times for all three characters, not only chr.
				cd_red (1);
				warna_putih (box [idx + 4].transform.GetChild (0), 2);
				cdreduct_mage (idx + 4);
			}
		} else if (box [idx].name == "CD2_mage") {
			if (Move.coins >= 400) {
				Move.purchase_sound.Play ();
				Move.coins -= 400;
				cd_red (2);
				warna_putih (box [idx + 4].transform.GetChild (0), 2);
				cdreduct_mage (idx + 4);
			}
		} else if (box [idx].name == "CD3_mage") {
			if (Move.coins >= 550) {
				Move.purchase_sound.Play ();
				Move.coins -= 550;
				cd_red(2);
				warna_putih (null, 2);
			}
		}
		else if (box [idx].name == "armor1_mage") {
			if (Move.coins >= 300) {
				Move.purchase_sound.Play ();
				Move.coins -= 300;
				// Uses the same armor and health values as the mm armor branches, but on skill
				// column 3.
				armor_tank (5, 10);
				warna_putih (box [idx + 4].transform.GetChild (0), 3);
				armor_mage (idx + 4);
			}
		} else if (box [idx].name == "armor2_mage") {
			if (Move.coins >= 400) {
				Move.purchase_sound.Play ();
				Move.coins -= 400;
				armor_tank (10, 25);
				warna_putih (box [idx + 4].transform.GetChild (0), 3);
				armor_mage (idx + 4);
			}
		} else if (box [idx].name == "armor3_mage") {
			if (Move.coins >= 550) {
				Move.purchase_sound.Play ();
				Move.coins -= 550;
				armor_tank (15, 45);
				warna_putih (null, 3);
			}
		}

	}

	/// <summary>
	/// Adds to the speed of this character's entry in Move.char_agents; the tiers stack, so
	/// speed_1_mm to speed_3_mm add 1 + 1.5 + 2 = 4.5.
	/// </summary>
	void speed_item (float speed) {
		Move.char_agents [chr].speed += speed;
	}

	/// <summary>
	/// Subtracts minus from both skill times (a = 0 and 1) of each of the three characters. Across
	/// CD1, CD2 and CD3 the total drop is 1 + 2 + 2 = 5.
	/// </summary>
	void cd_red (int minus) {
		for (int i = 0; i < 3; i++) {
			for (int a = 0; a < 2; a++) {
				char_manager.skill_time [i, a] -= minus;
			}
		}
	}

	/// <summary>
	/// Sets the animator's integer parameter "armor", replacing its value rather than adding to it.
	/// </summary>
	void armor_item (int armor) {
		Move.char_animators [chr].SetInteger ("armor", armor);
	}

	/// <summary>
	/// Stat overload: it sets the armor parameter, stores health as this character's health bonus
	/// (replacing the old bonus) and adds health to the animator float "darah". Example: for
	/// armor1_tank, a darah of 200 becomes 240 and health_plus becomes 40.
	/// </summary>
	void armor_tank (int armor, int health) {
		armor_item (armor);
		Move.health_plus [chr] = health;
		Move.char_animators [chr].SetFloat ("darah", Move.char_animators [chr].GetFloat ("darah") + health);
	}

	/// <summary>
	/// Must run before the selector for the next box: raising lvl by 4 lets that box pass the lvl
	/// &gt;= index check. Hiding the button stops a second buy of the same tier, and the selector
	/// call then shows it again with the next price. With null (tier 3) lvl is raised too, so the
	/// bought tier shows no button again.
	/// </summary>
	void warna_putih (Transform rawimg, int skill_dex) {
		if (rawimg != null) {
			// The next box's first child must carry a RawImage, because the result is used without
			// a check; its tint is then set to white.
			rawImg = rawimg.gameObject.GetComponent <RawImage>();
			rawImg.color = Color.white;
		}
		lvl [chr, skill_dex] += 4;
		button.SetActive (false);
	}

	/// <summary>
	/// Selector for one box. The tier (index / 4 + 1) picks the price, which must match
	/// what purchase charges. Boxes above lvl are locked and ignored. lvl - index &lt;= 3 holds
	/// only for the top unlocked row; lower rows are already bought, so they show their effect
	/// without the buy button. Example: lvl 7 and index 3 give 4, so the button stays hidden.
	/// </summary>
	public void armor_tank (int index) {
		// Tier 1 price; tiers 2 and 3 replace it below.
		int price = 300, tier;
		tier = index / 4;
		tier++;
		if (lvl [chr, 2] >= index) {
			click_mark (index);
			effect.text = eff [index];

			if (lvl [chr, 2] - index <= 3) {
				if (tier == 2) {
					price = 400;
				} else if (tier == 3) {
					price = 550;
				}
				cost.text = price.ToString ();
				// idx changes only when the button is shown, so it keeps the last box that was
				// offered for sale.
				idx = index;
				button.SetActive (true);
			} else {
				button.SetActive (false);
			}
		}
	}

	/// <summary>
	/// Same selector pattern as the armor_tank overload, on skill column 0 with prices 250, 350 and
	/// 500. Example: index 8 gives tier 8 / 4 + 1 = 3 and a price of 500.
	/// </summary>
	public void attack_tank (int index) {
		int price = 250, tier;
		tier = index / 4;
		tier++;
		if (lvl [chr, 0] >= index) {
			click_mark (index);
			effect.text = eff [index];
			if (lvl [chr, 0] - index <= 3) {
				if (tier == 2) {
					price = 350;
				} else if (tier == 3) {
					price = 500;
				}
				cost.text = price.ToString ();
				idx = index;
				button.SetActive (true);
			} else {
				button.SetActive (false);
			}
		}
	}

	/// <summary>
	/// Selector for column 1 with prices 250, 350 and 500; speed_mage and speed_mm follow the same
	/// steps.
	/// </summary>
	public void speed_tank (int index) {
		int price = 250, tier;
		tier = index / 4;
		tier++;
		if (lvl [chr, 1] >= index) {
			click_mark (index);
			effect.text = eff [index];
			if (lvl [chr, 1] - index <= 3) {
				if (tier == 2) {
					price = 350;
				} else if (tier == 3) {
					price = 500;
				}
				cost.text = price.ToString ();
				idx = index;
				button.SetActive (true);
			} else {
				button.SetActive (false);
			}
		}
	}

	/// <summary>
	/// Selector for column 3 with prices 300, 400 and 550. Clicking a box above lvl changes
	/// nothing, the frame included.
	/// </summary>
	public void attspeed_tank (int index) {
		int price = 300, tier;
		tier = index / 4;
		tier++;
		if (lvl [chr, 3] >= index) {
			click_mark (index);
			effect.text = eff [index];
			if (lvl [chr, 3] - index <= 3) {
				if (tier == 2) {
					price = 400;
				} else if (tier == 3) {
					price = 550;
				}
				cost.text = price.ToString ();
				idx = index;
				button.SetActive (true);
			} else {
				button.SetActive (false);
			}
		}
	}

	/// <summary>
	/// Mage armor uses column 3, not 2 as for tank and mm armor, matching the skill_dex 3 that
	/// purchase passes to warna_putih.
	/// </summary>
	public void armor_mage (int index) {
		int price = 300, tier;
		tier = index / 4;
		tier++;
		if (lvl [chr, 3] >= index) {
			click_mark (index);
			effect.text = eff [index];
			if (lvl [chr, 3] - index <= 3) {
				if (tier == 2) {
					price = 400;
				} else if (tier == 3) {
					price = 550;
				}
				cost.text = price.ToString ();
				idx = index;
				button.SetActive (true);
			} else {
				button.SetActive (false);
			}
		}
	}

	/// <summary>
	/// Column 0 selector with the same prices as attack_tank; they must match the attack*_mage
	/// branches of purchase.
	/// </summary>
	public void attack_mage (int index) {
		int price = 250, tier;
		tier = index / 4;
		tier++;
		if (lvl [chr, 0] >= index) {
			click_mark (index);
			effect.text = eff [index];
			if (lvl [chr, 0] - index <= 3) {
				if (tier == 2) {
					price = 350;
				} else if (tier == 3) {
					price = 500;
				}
				cost.text = price.ToString ();
				idx = index;
				button.SetActive (true);
			} else {
				button.SetActive (false);
			}
		}
	}

	/// <summary>
	/// Column 1 selector with prices 250, 350 and 500, matching the speed*_mage branches.
	/// </summary>
	public void speed_mage (int index) {
		int price = 250, tier;
		tier = index / 4;
		tier++;
		if (lvl [chr, 1] >= index) {
			click_mark (index);
			effect.text = eff [index];
			if (lvl [chr, 1] - index <= 3) {
				if (tier == 2) {
					price = 350;
				} else if (tier == 3) {
					price = 500;
				}
				cost.text = price.ToString ();
				idx = index;
				button.SetActive (true);
			} else {
				button.SetActive (false);
			}
		}
	}

	/// <summary>
	/// Column 2 selector with prices 300, 400 and 550; for the mage, column 2 holds the cooldown
	/// rather than armor.
	/// </summary>
	public void cdreduct_mage (int index) {
		int price = 300, tier;
		tier = index / 4;
		tier++;
		if (lvl [chr, 2] >= index) {
			click_mark (index);
			effect.text = eff [index];
			if (lvl [chr, 2] - index <= 3) {
				if (tier == 2) {
					price = 400;
				} else if (tier == 3) {
					price = 550;
				}
				cost.text = price.ToString ();
				idx = index;
				button.SetActive (true);
			} else {
				button.SetActive (false);
			}
		}
	}

	/// <summary>
	/// Column 2 selector for armor with prices 300, 400 and 550.
	/// </summary>
	public void armor_mm (int index) {
		int price = 300, tier;
		tier = index / 4;
		tier++;
		if (lvl [chr, 2] >= index) {
			click_mark (index);
			effect.text = eff [index];
			if (lvl [chr, 2] - index <= 3) {
				if (tier == 2) {
					price = 400;
				} else if (tier == 3) {
					price = 550;
				}
				cost.text = price.ToString ();
				idx = index;
				button.SetActive (true);
			} else {
				button.SetActive (false);
			}
		}
	}

	/// <summary>
	/// Column 3 selector with prices 250, 350 and 500, matching the damage_*_mm branches.
	/// </summary>
	public void damage_mm (int index) {
		int price = 250, tier;
		tier = index / 4;
		tier++;
		if (lvl [chr, 3] >= index) {
			click_mark (index);
			effect.text = eff [index];
			if (lvl [chr, 3] - index <= 3) {
				if (tier == 2) {
					price = 350;
				} else if (tier == 3) {
					price = 500;
				}
				cost.text = price.ToString ();
				idx = index;
				button.SetActive (true);
			} else {
				button.SetActive (false);
			}
		}
	}

	/// <summary>
	/// Column 1 selector. After speed_1_mm is bought at box 1, lvl 7 minus index 1 gives 6, so that
	/// box shows its text without the button.
	/// </summary>
	public void speed_mm (int index) {
		int price = 250, tier;
		tier = index / 4;
		tier++;
		if (lvl [chr, 1] >= index) {
			click_mark (index);
			effect.text = eff [index];
			if (lvl [chr, 1] - index <= 3) {
				if (tier == 2) {
					price = 350;
				} else if (tier == 3) {
					price = 500;
				}
				cost.text = price.ToString ();
				idx = index;
				button.SetActive (true);
			} else {
				button.SetActive (false);
			}
		}
	}

	/// <summary>
	/// Column 0 selector with prices 300, 400 and 550. Right after Start lvl is 3, so range_mm(4)
	/// fails the check and leaves the frame, text and button as they were.
	/// </summary>
	public void range_mm (int index) {
		int price = 300, tier;
		tier = index / 4;
		tier++;
		if (lvl [chr, 0] >= index) {
			effect.text = eff [index];
			click_mark (index);
			if (lvl [chr, 0] - index <= 3) {
				if (tier == 2) {
					price = 400;
				} else if (tier == 3) {
					price = 550;
				}
				cost.text = price.ToString ();
				idx = index;
				button.SetActive (true);
			} else {
				button.SetActive (false);
			}
		}
	}

	/// <summary>
	/// Moves the highlight frame onto the box; each selector calls this only after the box has
	/// passed its lvl check.
	/// </summary>
	void click_mark (int index) {
		frame.position = box [index].transform.position;
	}
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The saved state of the game (object "Info"): the player's standing and inventory, clans, items,
/// banners and the armies. Tables come from Resources/sc_info, the player's state from PlayerPrefs.
/// </summary>
public class sc_info : MonoBehaviour {
	public int money, fame, respect, throne, spirit, lord_support, difficulty;
	public int experience, experience_max;
	//новый уровень ждёт распределения очков
	public bool add_level;
	public List<int> inventory = new List<int>();
	public int max_inventory;

	public ClassClan[] clan;
	//кланы на карте
	public int[] all_clans;
	public ClassObject[] objects;
	public ClassFlag[] flag;
	//армии карты, global_unit[0] - армия игрока
	public List<ClassGlobalMapUnit> global_unit = new List<ClassGlobalMapUnit>();

	//сколько славы и уважения нужно для короля и воеводы
	public int info_king_fame, info_king_respect, info_warlord_fame, info_warlord_respect;

	public Texture2D[] icon_difficulty = new Texture2D[4];
	public Sprite[] image_difficulty = new Sprite[4];

	void Awake () {
		TextAsset t = Resources.Load ("sc_info", typeof(TextAsset)) as TextAsset;
		JsonUtility.FromJsonOverwrite (t.text, this);
		for (int i = 0; i < objects.Length; i++) objects[i].objects = new Transform[objects[i].objects_name.Length];

		if (PlayerPrefs.GetInt ("save") == 1) {
			money = PlayerPrefs.GetInt ("money");
			fame = PlayerPrefs.GetInt ("fame");
			respect = PlayerPrefs.GetInt ("respect");
			throne = PlayerPrefs.GetInt ("throne");
			spirit = PlayerPrefs.GetInt ("spirit");
			lord_support = PlayerPrefs.GetInt ("lord_support");
			difficulty = PlayerPrefs.GetInt ("difficulty");
			experience = PlayerPrefs.GetInt ("experience");
			experience_max = PlayerPrefs.GetInt ("experience_max");
			add_level = PlayerPrefs.GetInt ("add_level") == 1;
			max_inventory = PlayerPrefs.GetInt ("max_inventory");
			inventory.Clear ();
			for (int i = 0; i < PlayerPrefs.GetInt ("inventory_count"); i++) inventory.Add (PlayerPrefs.GetInt ("inventory" + i));
			//герои игрока и армии
			for (int i = 0; i < clan[0].units.Length; i++)
				if (PlayerPrefs.HasKey ("unit" + i)) JsonUtility.FromJsonOverwrite (PlayerPrefs.GetString ("unit" + i), clan[0].units[i]);
			for (int i = 0; i < global_unit.Count; i++)
				if (PlayerPrefs.HasKey ("global_unit" + i)) JsonUtility.FromJsonOverwrite (PlayerPrefs.GetString ("global_unit" + i), global_unit[i]);
			//уважение кланов друг к другу (война -1)
			for (int i = 0; i < clan.Length; i++)
				if (PlayerPrefs.HasKey ("respect" + i)) { ClassInt r = new ClassInt (); JsonUtility.FromJsonOverwrite (PlayerPrefs.GetString ("respect" + i), r); clan[i].respect = r.value; }
		}
		//армии по кланам
		for (int i = 0; i < clan.Length; i++) clan[i].global_unit = new List<ClassGlobalMapUnit>();
		for (int i = 0; i < global_unit.Count; i++) {
			global_unit[i].ColculateSolders ();
			clan[global_unit[i].clan].global_unit.Add (global_unit[i]);
		}
	}

	public void Save () {
		PlayerPrefs.SetInt ("money", money);
		PlayerPrefs.SetInt ("fame", fame);
		PlayerPrefs.SetInt ("respect", respect);
		PlayerPrefs.SetInt ("throne", throne);
		PlayerPrefs.SetInt ("spirit", spirit);
		PlayerPrefs.SetInt ("lord_support", lord_support);
		PlayerPrefs.SetInt ("difficulty", difficulty);
		PlayerPrefs.SetInt ("experience", experience);
		PlayerPrefs.SetInt ("experience_max", experience_max);
		PlayerPrefs.SetInt ("add_level", add_level ? 1 : 0);
		PlayerPrefs.SetInt ("max_inventory", max_inventory);
		PlayerPrefs.SetInt ("inventory_count", inventory.Count);
		for (int i = 0; i < inventory.Count; i++) PlayerPrefs.SetInt ("inventory" + i, inventory[i]);
		for (int i = 0; i < clan[0].units.Length; i++) PlayerPrefs.SetString ("unit" + i, JsonUtility.ToJson (clan[0].units[i]));
		for (int i = 0; i < global_unit.Count; i++) PlayerPrefs.SetString ("global_unit" + i, JsonUtility.ToJson (global_unit[i]));
		for (int i = 0; i < clan.Length; i++) PlayerPrefs.SetString ("respect" + i, JsonUtility.ToJson (new ClassInt { value = clan[i].respect }));
		PlayerPrefs.SetInt ("save", 1);
		PlayerPrefs.Save ();
	}

	public void AddMoney (int money) {
		this.money += money;
	}

	//новый уровень героя: 5 очков в окно уровня (24), порог опыта выше в полтора раза
	public void AddLevel () {
		add_level = true;
		clan[0].units[0].level++;
		experience = 0;
		experience_max = experience_max * 3 / 2;
		PlayerPrefs.SetInt ("score", PlayerPrefs.GetInt ("score") + 5);
	}

	//king: 0 - лорд, 1 - король, 2 - воевода. В клане один король: прежний становится лордом
	public void SetKing (sc_global_unit unit, int king) {
		ClassGlobalMapUnit u = unit.global_unit;
		List<ClassGlobalMapUnit> lords = clan[u.clan].global_unit;
		if (king == 1)
			for (int i = 0; i < lords.Count; i++) if (lords[i].king == 1) lords[i].king = 0;
		u.king = king;
	}

	//лорды снова могут поддержать игрока
	public void ResetThroneSave () {
		for (int i = 0; i < global_unit.Count; i++) {
			PlayerPrefs.DeleteKey ("lord_throne" + global_unit[i].index);
			PlayerPrefs.DeleteKey ("lord_warlord" + global_unit[i].index);
		}
	}

	//отряды армий после боя
	public void SaveUnits (List<ClassGlobalMapUnit> units) {
		for (int i = 0; i < units.Count; i++) {
			global_unit[units[i].index].unit = units[i].unit;
			global_unit[units[i].index].ColculateSolders ();
		}
		Save ();
	}
}

using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Text tables of the game: table.language[language].text[i]. Loaded from Resources/sc_language.
/// </summary>
public class sc_language : MonoBehaviour {
	//0 - русский, 1 - английский
	public int language;

	public ClassLanguage global_menu, menu_button, game_menu, menu_options, gwn_town, gwn_other, gwn_army, gwn_help, gwn_help_simple;
	public ClassLanguage gwn_info, gwn_king, gwn_mail, gwn_dialog, lord_dialog, lord_answer, gwn_difficulty, window_level, inventory, helpbox;
	public ClassLanguage clan_name, unit_name, unit_type, object_name, object_info, other, other_info;
	public ClassLanguage entrance, entrance_info, doctor, home, health, fight, shop_name;
	//по типу лавки
	public ClassLanguage[] shop_objects;

	void Awake () {
		TextAsset t = Resources.Load ("sc_language", typeof(TextAsset)) as TextAsset;
		JsonUtility.FromJsonOverwrite (t.text, this);
	}
}

[Serializable]
public class ClassLanguage
{
	//по одной строке таблицы на язык
	public List<ClassLanguageText> language;
}

[Serializable]
public class ClassLanguageText
{
	public string[] text;
}

/*
 * Runs the global-map window system. Each frame, Update reads press flags on a fixed set of menu
 * buttons and hotkeys, opens the matching window through ActivateWindow, and applies throne
 * choices signalled through apply and apply_index. ActivateWindow is the one place that switches
 * windows: it pauses the game using the window's ClassGWSit entry, toggles input and camera,
 * records the window in history, shows only that window and calls Activate on the first gwn_
 * component it finds. Back walks that history. Other window scripts share state through the public
 * fields here, and DialogFunction turns dialog option numbers into result codes, using PlayerPrefs
 * keys per lord index to make some outcomes one-time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class global_windows : MonoBehaviour {
	/// <summary>
	/// Indexed by window number. ActivateWindow shows window[_num] and hides every other entry, so
	/// window and window_sit must line up index for index.
	/// </summary>
	public Transform[] window;
	/// <summary>
	/// Per-window settings read by ActivateWindow: time is passed to Pause and _camera decides
	/// whether the camera object stays active.
	/// </summary>
	public ClassGWSit[] window_sit;

	public Texture2D [] icons_profit;
	/// <summary>
	/// Update uses entry 1 while the player's unit has king == 1 and entry 0 otherwise.
	/// </summary>
	public Sprite [] icons_but_king;
	
	[SerializeField]
	gui_button_empty [] button;
	
	[SerializeField]
	gui_button_empty button_king;
	
	[SerializeField]
	gui_button_empty button_task;
	
	[SerializeField]
	Button button_king_ui;
	
	[SerializeField]
	Image img_difficulty;
	
	[SerializeField]
	Transform input;
	
	[SerializeField]
	Transform camera_transform;
	
	[SerializeField]
	Transform help_simple;
	
	[SerializeField]
	Transform task_checkbox;
	
	[HideInInspector]
	public int back_level=-1;
	
	[HideInInspector]
	//переменная для включения на надписи выбранного пункта
	public bool select_list_0, select_list_1;
	
	[HideInInspector]
	//переменная для включения/выключения надписи применить
	public bool apply;
	
	[HideInInspector]
	public bool units_recruit;
	
	[HideInInspector]
	//номер выбранного пункта для применения  действия
	public int list_index_0, list_index_1, select_index, apply_index;
	
	/// <summary>
	/// Holds the list value chosen by SelectObject for list 0, not its position; select_index holds
	/// the position.
	/// </summary>
	public int object_index;
	
	[HideInInspector]
	public bool select_object;
	
	/// <summary>
	/// Same pair as object_index/select_index, filled by SelectObject for list 1.
	/// </summary>
	public int object_index1;
	[HideInInspector]
	public int select_index1;
	[HideInInspector]
	public bool select_object1;
	
	[HideInInspector]
	//номер помощи
	public int help_index, help_simple_index, mail_index;
	
	[HideInInspector]
	public int clan_0, clan_1;
	
	[HideInInspector]
	public int war_index;
	
	[HideInInspector]
	public int unit_price, body_screen_interior;
	
	[HideInInspector]
	public int buisnese_index, war_reason;
	
	public int create_solder_type;
	
	[HideInInspector]
	public string help_text_0, help_text_1;
	[HideInInspector]
	public string war_reason_text;
	
	//все окна
	public int window_num;
	
	//юниты в списке
	public List <sc_global_unit> unit_0 = new List <sc_global_unit>();
	
	//юниты за границей
	public List <sc_global_unit> unit_1 = new List <sc_global_unit>();
	
	//все юниты
	public List <sc_global_unit> unit_all_0 = new List <sc_global_unit>();
	
	//все юниты
	public List <sc_global_unit> unit_all_1 = new List <sc_global_unit>();

	//screen_horse
	public List<int> sh_objects = new List<int>();

	[HideInInspector]
	public int sh_num;

	[HideInInspector]
	//двезников
	public List<ClassGlobalTypeUnit> deserter = new List<ClassGlobalTypeUnit>();

	//юниты
	public List <ClassGlobalTypeUnit> units = new List <ClassGlobalTypeUnit>();

	public int level=3;
	
	//история по открытым окнам
	public List <int> history = new List <int>();
	
	public sc_global_unit global_unit_0;
	/// <summary>
	/// DialogFunction builds the lord_* PlayerPrefs keys from this unit's global_unit.index and
	/// stores its d_throne/d_warlord rolls.
	/// </summary>
	public sc_global_unit global_unit_1;

	public sc_global_unit global_town_loss;

	public ClassGlobalMapUnit global_unit;
	public ClassMail mail;

	public sc_language language;
	
	public sc_info script_info;
	
	public sc_global_game script_game;
	
	public sc_global_player script_player;
	
	public sc_body_screen body_screen;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		//language.language=0 - русский, language.language=1 - английский
		//меняем все надписи на кнопках в соответствии с выбранным языком
		for (int i = 0; i < button.Length; i++) {
			// Labels are reassigned every frame from the current language index, so a language
			// change shows up on the next frame.
			button [i].text = language.global_menu.language [language.language].text [i];
		}

		// Buttons and hotkeys form one else-if chain, so only one is handled per frame. Any other
		// press flag stays set and is handled on a later frame. An R or L key-up also delays
		// button_king and button_task by a frame.
		if (button [0].down_pressed) {
			button [0].down_pressed = false;
			ActivateWindow (true, 0);
		} else if (button [1].down_pressed) {
			button [1].down_pressed = false;
			ActivateWindow (true, 1, 0, false);
		} else if (button [2].down_pressed) {
			button [2].down_pressed = false;
			ActivateWindow (true, 72);
		} else if (button [3].down_pressed) {
			button [3].down_pressed = false;
			ActivateWindow (true, 63);
		} else if (button [4].down_pressed) {
			button [4].down_pressed = false;
			// VisualSave runs immediately, and Save on script_info is invoked by name 0.1 seconds
			// later.
			script_game.VisualSave ();
			script_info.Invoke ("Save", 0.1f);
		}  else if(button[5].down_pressed)
		{
			button [5].down_pressed = false;
			ActivateWindow (true, 36);
		}
		else if(button[6].down_pressed)
		{
			button [6].down_pressed = false;
			ActivateWindow (true, 15, 1,false);
		}else if(Input.GetKeyUp(KeyCode.R)){
			// An R key-up writes 0 to the "save" PlayerPrefs key.
			PlayerPrefs.SetInt("save", 0);
		} else if(Input.GetKeyUp(KeyCode.L)){
			script_info.AddLevel();
		} else if (button_king.down_pressed) {
			// A player whose unit has king 1 or 2 goes to window 29 if their clan owns any
			// building, otherwise gets help 6. Anyone else is checked against fame, respect and
			// lord support in that order, and the first shortfall decides the help text.
			if (script_info.global_unit [0].king == 1 || script_info.global_unit [0].king == 2) {
				if(script_info.clan[script_info.global_unit[0].clan].building.Count>0){
					ActivateWindow (true, 29);
				}else{
					help_index=6;
					ActivateWindow (true, 12);
				}
			} else {
				if(script_info.fame<script_info.info_warlord_fame){
					help_index = 7;
					// The required value is put into help_text_1 with a leading space. The
					// lord-support target is ten per clan unit, so a clan with 4 units needs 40.
					help_text_1 = " "+script_info.info_warlord_fame;
					ActivateWindow(true, 12);
				}else if(script_info.respect<script_info.info_warlord_respect){
					help_index = 8;
					help_text_1 = " "+script_info.info_warlord_respect;
					ActivateWindow(true, 12);
				}else if(script_info.lord_support<(script_info.clan[script_info.global_unit[0].clan].global_unit.Count*10)){
					help_index=18;
					help_text_1 = " "+(script_info.clan[script_info.global_unit[0].clan].global_unit.Count*10);
					ActivateWindow(true, 12);
				}else{
					help_index=19;
					apply_index=6;
					// With every threshold met, window 9 opens with help 19 and apply_index 6.
					// Once apply becomes true, the apply block below calls SetKing with 2.
					ActivateWindow(true, 9);
				}
			}
			// The flag is cleared after whichever branch ran.
			button_king.down_pressed = false;
		}else if(button_task.down_pressed){
			
			button_task.down_pressed = false;
			
			// If a "task_info" entry exists, its stored text is shown as help 23; otherwise help
			// 24 is shown.
			if(PlayerPrefs.HasKey("task_info")){
				help_index=23;
				help_text_0 = PlayerPrefs.GetString("task_info");
					ActivateWindow (true, 12);
			}else{
				help_index=24;
					ActivateWindow (true, 12);
			}
		}
		
		// Sprites are assigned only when they differ, so an unchanged image is not reassigned
		// every frame.
		if(script_info.global_unit[0].king == 1)
		{
			if(button_king_ui.image.sprite!=icons_but_king[1])button_king_ui.image.sprite=icons_but_king[1];
		}else{
			if(button_king_ui.image.sprite!=icons_but_king[0])button_king_ui.image.sprite=icons_but_king[0];
		}
		
		if(img_difficulty.sprite!=script_info.image_difficulty[script_info.difficulty])img_difficulty.sprite = script_info.image_difficulty[script_info.difficulty];
		//добавление серебра, славы, уважения и влияния
		if(Input.GetKeyUp(KeyCode.M) || button[7].down_pressed){
			button[7].down_pressed = false;
			script_info.AddMoney(100000000);
			script_info.fame=1000;
			script_info.respect=1000;
			script_info.throne=1000;
			script_info.lord_support=1000;
		}
		if(Input.GetKeyUp(KeyCode.T)){
			// A T key-up advances the game clock's day1 by one.
			script_game.time.day1++;
		}
		
		//если поступило предложение от пользователя о установке на трон
		if (apply) {
			// Case 4 makes the player's unit king with value 1 and shows help 11.
			if(apply_index==4){
				sc_global_unit script_unit = script_player.player.GetComponent<sc_global_unit> ();
				script_info.SetKing (script_unit, 1);
				apply = false;
				apply_index = 0;
				help_index = 11;
				ActivateWindow(true, 12);
			}else if(apply_index==5){
				// Case 5 sets script_game.script_unit to king 0. If money is above 10000, two
				// thirds of it is removed: money 30000 loses 30000/1.5 = 20000, and the cast
				// truncates any fraction.
				script_info.SetKing (script_game.script_unit, 0);
				if (script_info.money > 10000) {
					script_game.AddMoney (-(int)(script_info.money / 1.5f), true);
				}
				apply = false;
				apply_index = 0;
			}else if(apply_index==6){
				sc_global_unit script_unit = script_player.player.GetComponent<sc_global_unit> ();
				
				// Case 6 gives the player's unit king value 2 and shows help 20.
				script_info.SetKing (script_unit, 2);
				apply = false;
				apply_index = 0;
				help_index = 20;
				ActivateWindow(true, 12);
			}else if(apply_index==7){
				// Case 7 resets script_game.script_unit to king 0 with no money penalty.
				script_info.SetKing (script_game.script_unit, 0);
				apply = false;
				apply_index = 0;
			}
		}
		
	}
	
	//в зависимости от того, каким окном загружается игра или выбирается в меню окон выбирается определенрый объект
	public void ActivateWindow(bool _active, int _num, int _time=0,bool b_1=true)
	{
		window_num=_num;
		
		// window_sit[_num] is read first, so an out-of-range _num throws before any window
		// changes.
		script_game.Pause(_active, window_sit[_num].time);
		
		// Map input is disabled while a window is open and re-enabled when _active is false.
		input.gameObject.SetActive(!_active);
			
		// The camera follows the window's _camera setting when opening. Closing always turns it
		// back on.
		camera_transform.gameObject.SetActive (window_sit[_num]._camera);
		if(!_active){
			camera_transform.gameObject.SetActive (true);
		}
		script_game.MoneyVisualFalse ();
		
		// Removing and then adding moves a number to the end. Example: history [5, 11] with _num 5
		// becomes [11, 5]. _num 0 empties the list and is not recorded.
		history.Remove (_num);
		
		if (_num == 0) {
			history.Clear ();
		}
		else {
			history.Add (_num);
		}
		for (int i = 0; i < window.Length; i++) {
			if (i == _num) {
				window [i].gameObject.SetActive (_active);
				if (_active) {
					// Only the first matching gwn_ component in this order gets Activate. A window
					// with none of them is just shown.
					if (window [i].GetComponent<gwn_map> ()) {
						window [i].GetComponent<gwn_map> ().Activate ();
					} else if (window [i].GetComponent<gwn_units> ()) {
						window [i].GetComponent<gwn_units> ().Activate ();
					} else if (window [i].GetComponent<gwn_unit_info> ()) {
						window [i].GetComponent<gwn_unit_info> ().Activate ();
					} else if (window [i].GetComponent<gwn_fight> ()) {
						window [i].GetComponent<gwn_fight> ().Activate ();
					} else if (window [i].GetComponent<gwn_auto_fight> ()) {
						window [i].GetComponent<gwn_auto_fight> ().Activate ();
					} else if (window [i].GetComponent<gwn_many_units> ()) {
						window [i].GetComponent<gwn_many_units> ().Activate ();
					} else if (window [i].GetComponent<gwn_units_town> ()) {
						window [i].GetComponent<gwn_units_town> ().Activate ();
					} else if (window [i].GetComponent<gwn_booty> ()) {
						window [i].GetComponent<gwn_booty> ().Activate ();
					} else if (window [i].GetComponent<gwn_inventory> ()) {
						window [i].GetComponent<gwn_inventory> ().Activate ();
					} else if (window [i].GetComponent<gwn_shop> ()) {
						window [i].GetComponent<gwn_shop> ().Activate ();
					} else if (window [i].GetComponent<gwn_sale> ()) {
						window [i].GetComponent<gwn_sale> ().Activate ();
					} else if (window [i].GetComponent<gwn_profit> ()) {
						window [i].GetComponent<gwn_profit> ().Activate ();
					} else if (window [i].GetComponent<gwn_level> ()) {
						window [i].GetComponent<gwn_level> ().Activate ();
					} else if (window [i].GetComponent<gwn_player_menu> ()) {
						window [i].GetComponent<gwn_player_menu> ().Activate ();
					} else if (window [i].GetComponent<gwn_fight_set> ()) {
						window [i].GetComponent<gwn_fight_set> ().Activate ();
					} else if (window [i].GetComponent<gwn_army> ()) {
						window [i].GetComponent<gwn_army> ().Activate ();
					} else if (window [i].GetComponent<gwn_war_peace> ()) {
						window [i].GetComponent<gwn_war_peace> ().Activate ();
					} else if (window [i].GetComponent<gwn_wp_aply> ()) {
						window [i].GetComponent<gwn_wp_aply> ().Activate ();
					} else if (window [i].GetComponent<gwn_town_control> ()) {
						window [i].GetComponent<gwn_town_control> ().Activate ();
					} else if (window [i].GetComponent<gwn_shop2> ()) {
						window [i].GetComponent<gwn_shop2> ().Activate ();
					} else if (window [i].GetComponent<gwn_dialog> ()) {
						window [i].GetComponent<gwn_dialog> ().Activate ();
					} else if (window [i].GetComponent<gwn_clans> ()) {
						window [i].GetComponent<gwn_clans> ().Activate ();
					} else if (window [i].GetComponent<gwn_shop_ships> ()) {
						window [i].GetComponent<gwn_shop_ships> ().Activate ();
					} else if (window [i].GetComponent<gwn_bisnes> ()) {
						window [i].GetComponent<gwn_bisnes> ().Activate ();
					} else if (window [i].GetComponent<gwn_shop_siege> ()) {
						window [i].GetComponent<gwn_shop_siege> ().Activate ();
					} else if (window [i].GetComponent<gwn_flags> ()) {
						window [i].GetComponent<gwn_flags> ().Activate ();
					} else if (window [i].GetComponent<gwn_deserters> ()) {
						window [i].GetComponent<gwn_deserters> ().Activate ();
					} else if (window [i].GetComponent<gwn_trade> ()) {
						window [i].GetComponent<gwn_trade> ().Activate ();
					} else if (window [i].GetComponent<gwn_trainers> ()) {
						window [i].GetComponent<gwn_trainers> ().Activate ();
					} else if (window [i].GetComponent<gwn_cs_inventory> ()) {
						window [i].GetComponent<gwn_cs_inventory> ().Activate ();
					} else if (window [i].GetComponent<gwn_create_solders> ()) {
						window [i].GetComponent<gwn_create_solders> ().Activate ();
					} else if (window [i].GetComponent<gwn_units2> ()) {
						window [i].GetComponent<gwn_units2> ().Activate ();
					} else if (window [i].GetComponent<gwn_create_buisnese> ()) {
						window [i].GetComponent<gwn_create_buisnese> ().Activate ();
					} else if (window [i].GetComponent<gwn_player_face> ()) {
						window [i].GetComponent<gwn_player_face> ().Activate ();
					} else if (window [i].GetComponent<gwn_menu_town2> ()) {
						window [i].GetComponent<gwn_menu_town2> ().Activate ();
					} else if (window [i].GetComponent<gwn_menu_town> ()) {
						window [i].GetComponent<gwn_menu_town> ().Activate ();
					} else if (window [i].GetComponent<gwn_menu_st> ()) {
						window [i].GetComponent<gwn_menu_st> ().Activate ();
					} else if (window [i].GetComponent<gwn_king> ()) {
						window [i].GetComponent<gwn_king> ().Activate ();
					} else if (window [i].GetComponent<gwn_respect_clans> ()) {
						window [i].GetComponent<gwn_respect_clans> ().Activate ();
					} else if (window [i].GetComponent<gwn_tribute> ()) {
						window [i].GetComponent<gwn_tribute> ().Activate ();
					} else if (window [i].GetComponent<gwn_respect_clans_menu> ()) {
						window [i].GetComponent<gwn_respect_clans_menu> ().Activate ();
					} else if (window [i].GetComponent<gwn_gocastle> ()) {
						window [i].GetComponent<gwn_gocastle> ().Activate ();
					} else if (window [i].GetComponent<gwn_menu_difficulty> ()) {
						window [i].GetComponent<gwn_menu_difficulty> ().Activate ();
					} else if (window [i].GetComponent<gwn_advisor> ()) {
						window [i].GetComponent<gwn_advisor> ().Activate ();
					}
				}
			} else {
				// Every other window is hidden. With _active false, window[_num] is hidden as
				// well, so no window remains visible.
				window [i].gameObject.SetActive (false);
			}
		}
	}
	//вызывает открытие определенного окна
	public void OpenWindow(int _window)
	{
		// Takes a single int, so it can be bound directly to a UI event.
		ActivateWindow(true, _window);
	}
	
	//получаем ссылку на выбранный списко и переписываем его в global_windows
	public void SelectList(int _num, int _index)
	{
		// _index 0 or 1 selects which list slot is written; any other value changes nothing.
		if(_index==0)
		{
			list_index_0=_num;
			select_list_0=true;
		}
		else if(_index==1)
		{
			list_index_1=_num;
			select_list_1=true;
		}
	}
	
	//перечисляем все объекты, которые есть в данном случаи, включаем последний, если данный объект выбран
	public void SelectObject(int _index, List <int> _objects, int _object)
	{
		// _object is clamped to the last item. Example: with 3 items and _object 5, it becomes 2
		// and object_index = _objects[2]. An empty list sets both fields to 0. select_object is
		// set either way.
		if(_index==0){
			if(_objects.Count>0){
				
				if(_object>=_objects.Count)_object=_objects.Count-1;
				object_index=_objects[_object];
				
				select_index=_object;
			}else{
				object_index=0;
				select_index=0;
			}
			select_object=true;
		}
		else if(_index==1)
		{
			//перечисляем все объекты, которые есть в данном случаи
			if(_objects.Count>0){
				
				// Same clamping as list 0, writing the second set of fields.
				if(_object>=_objects.Count)_object=_objects.Count-1;
				
				object_index1=_objects[_object];
				
				select_index1=_object;
			}else{
				object_index1=0;
				select_index1=0;
			}

			//включаем последний, если данный объект выбран
			select_object1=true;
		}
	}
	
	public void LoadLevel(int _level)
	{	
		// Time scale is reset to 1 before switching scenes. The target level number is stored
		// under "LoadLevel", and then the scene named "Loading" is loaded.
		Time.timeScale=1;
			
		PlayerPrefs.SetInt("LoadLevel",_level);
		Application.LoadLevel("Loading");
	}
	
	//возвращает на предыдущее или главное окно
	public void Back(){
		// The current window is dropped, and the last remaining one is reopened. Reopening moves
		// it to the end, where it already is. With an empty history, ActivateWindow(false, 0)
		// hides all windows and restores input and camera.
		history.Remove (window_num);
		if(history.Count>0){ActivateWindow (true, history[history.Count-1]);
		}else { ActivateWindow(false, 0);} 
	}
	
	public void Help(int _num){
		// Shows the help_simple panel and records which help entry it should use.
		help_simple.gameObject.SetActive(true);
		help_simple_index=_num;
	}
	
	/// <summary>
	/// Returns a result code for the dialog. It returns 0 when the option opens a window instead,
	/// or when _num matches no case.
	/// </summary>
	public int DialogFunction(int _num){
		int result = 0;
		if(_num==1){
			// PlayerPrefs.GetInt returns 0 for a missing key, so a lord never asked before counts
			// as not yet granted. The first ask adds 10 fame and returns 1; later asks return 2.
			if(PlayerPrefs.GetInt("lord_fame"+global_unit_1.global_unit.index)==0) {
				script_game.AddFame(10);
				PlayerPrefs.SetInt("lord_fame"+global_unit_1.global_unit.index,1);
				result = 1;
			}else{
				result = 2;
			}
		}else if(_num==2){
			// Option 2 returns 11 if the player's unit already has king 1, 6 if fame is short, and
			// 7 if respect is short. Otherwise it rolls once per lord.
			if(script_game.script_unit.global_unit.king==1){
				result = 11;
			}else if(script_info.fame<script_info.info_king_fame){
				result = 6;
			}else if(script_info.respect<script_info.info_king_respect){
				result = 7;
			}else if(PlayerPrefs.GetInt("lord_throne"+global_unit_1.global_unit.index)==0) {
				if(global_unit_1.d_throne==0){
					// Integer Random.Range excludes the max, so the roll is 1 or 2. A 1 stores the
					// key, adds 20 throne and returns 8; a 2 returns 9. The roll is kept in
					// d_throne, so repeat asks give 10 after a 1 and 9 after a 2.
					global_unit_1.d_throne=Random.Range(1,3);
					if(global_unit_1.d_throne==1){
						PlayerPrefs.SetInt("lord_throne"+global_unit_1.global_unit.index,1);
						script_game.AddThrone(20);
						result = 8;
					}else{
						result = 9;
					}
				}else if(global_unit_1.d_throne==1){
					result = 10;
				}else{
					result = 9;
				}
			}else{
				result = 10;
			}
		}else if(_num==3){
			// Option 3 opens window 5 and returns 0.
			ActivateWindow(true, 5);
		}else if(_num==4){
			// Option 4 returns 12 while the unit is fighting and 13 below min_units. Otherwise the
			// unit targets the player and 14 is returned, if the player's unit has king 1 or
			// dialog_want_gome is 0; any other case returns 15.
			if(global_unit_1.fight){
				result = 12;
			}else if(global_unit_1.global_unit.unit_count<global_unit_1.global_unit.min_units){
				result = 13;
			}else{
				sc_global_move script_move = global_unit_1.GetComponent<sc_global_move>();
				if(script_game.script_unit.global_unit.king==1){
					script_move.TargetFriend(script_game.script_unit);
					result = 14;
				}else if(script_move.dialog_want_gome==0){
					script_move.TargetFriend(script_game.script_unit);
					result = 14;
				}else{
					result = 15;
				}
			}
		}else if(_num==5){
			// Option 5 returns 16 above max_units. Otherwise it resets body_screen_interior to 0
			// and opens window 11.
			if(global_unit_1.global_unit.unit_count>global_unit_1.global_unit.max_units){
				result = 16;
			}else{
				body_screen_interior=0;
				ActivateWindow(true, 11);
			}
		}else if(_num==6) {
			// Option 6 follows option 2 but uses king 2, the warlord thresholds, the lord_warlord
			// key and 20 lord support. It returns 18 on success and 19 if already granted.
			if (script_game.script_unit.global_unit.king == 2) {
				result = 19;
			} else if (script_info.fame < script_info.info_warlord_fame) {
				result = 6;
			} else if (script_info.respect < script_info.info_warlord_respect) {
				result = 7;
			} else if (PlayerPrefs.GetInt("lord_warlord" + global_unit_1.global_unit.index) == 0) {
				if (global_unit_1.d_warlord == 0) {
					global_unit_1.d_warlord = UnityEngine.Random.Range(1, 3);
					if (global_unit_1.d_warlord == 1) {
						PlayerPrefs.SetInt("lord_warlord" + global_unit_1.global_unit.index, 1);
						script_game.AddLordSupport(20);
						result = 18;
					} else {
						result = 9;
					}
				} else if (global_unit_1.d_warlord == 1) {
					result = 10;
				} else {
					result = 9;
				}
			} else {
				result = 10;
			}
		}else if(_num==7) {
			if(global_unit_1.fight) {
				result = 12;
			} else {
				sc_global_move script_move = global_unit_1.GetComponent<sc_global_move>();
				if(script_game.script_unit.global_unit.king == 1) {
					result = 14;
					// Options 7 and 8 differ only in the attack flag. It must be set before
					// ActivateWindow, because gwn_gocastle.Activate runs inside that call. window
					// needs at least 69 entries.
					window[68].GetComponent<gwn_gocastle>().attack = false;
					ActivateWindow(true, 68);
				} else if(script_move.dialog_want_gocastle == 0) {
					result = 14;
					window[68].GetComponent<gwn_gocastle>().attack = false;
					ActivateWindow(true, 68);
				} else {
					result = 15;
				}
			}
		}else if(_num==8){
			if(global_unit_1.fight){
				result = 12;
			}else{
				sc_global_move script_move = global_unit_1.GetComponent<sc_global_move>();
				if(script_game.script_unit.global_unit.king==1){
					result = 14;
					window[68].GetComponent<gwn_gocastle>().attack = true;
					ActivateWindow(true, 68);
				}else if(script_move.dialog_want_gocastle==0){
					result = 14;
					window[68].GetComponent<gwn_gocastle>().attack = true;
					ActivateWindow(true, 68);
				}else{
					result = 15;
				}
			}
		}
		return result;
	}
	
	/// <summary>
	/// Only option 1 is handled: it returns true when the player's unit has king 0. Every other
	/// input returns false.
	/// </summary>
	public bool DialogDoubleFunction(int _num){
		bool result = false;
		if(_num==1) {
			if(script_game.script_unit.global_unit.king==0) {
				result=true;
			}else{
				result=false;
			}
		}
		return result;
	}
	
	public void CheckTask()
	{
		// The checkbox follows the same "task_info" key that Update reads for button_task.
		if(PlayerPrefs.HasKey("task_info"))
		{
			task_checkbox.gameObject.SetActive(true);
		}else{
			task_checkbox.gameObject.SetActive(false);
		}
	}
}

/*
 * Level-up window where score points are spent on the stats of clan 0's first unit. Activate loads
 * that unit, restores score from PlayerPrefs "score", computes armor for display, and plays the
 * sound only when add_level is set before clearing it. On every frame Update draws labels and bars
 * and enables the plus buttons through ActivateButton. It applies at most one upgrade per frame
 * and saves score when OK is pressed.
 */
using UnityEngine;

public class gwn_level : MonoBehaviour 
{
[SerializeField]
private gui_button2 button_ok;
[SerializeField]
private gui_text label_level;
[SerializeField]
private gui_text label_score;
[SerializeField]
private gui_bar bar_level;
[SerializeField]
private gui_button2[] button_plus;
[SerializeField]
private gui_text[] label_plus;
[SerializeField]
private gui_bar[] bar_plus;
[SerializeField]
private global_windows script_windows;
[SerializeField]
private sc_global_game script_game;
[SerializeField]
private sc_info script_info;
[SerializeField]
private sc_language language;
/// <summary>
/// 1000 is used only when no "score" key has been saved yet.
/// </summary>
public int score = 1000;
private ClassGlobalUnit unit;
private int armor;


	void Start () 
	{
	language = script_windows.language;
	}
	
	void Update () 
	{
	button_ok.text = language.menu_button.language[language.language].text[2];
	
	label_level.text = unit.level+"-"+language.window_level.language[language.language].text[0];
	label_score.text = score.ToString()+"-"+language.window_level.language[language.language].text[1];
	bar_level.text = script_info.experience+"/"+script_info.experience_max;
	
	bar_level.count_0 = script_info.experience_max;
	bar_level.count_1 = script_info.experience;
	
	label_plus[0].text = language.window_level.language[language.language].text[2];
	label_plus[1].text = language.window_level.language[language.language].text[3];
	label_plus[2].text = language.window_level.language[language.language].text[4];
	label_plus[3].text = language.window_level.language[language.language].text[5];
	label_plus[4].text = language.window_level.language[language.language].text[6];
	
	// Health is shown divided by 10 against 100 while its bar uses the raw 0–1000 range, so 650
	// shows "65/100". Armor is divided by 5 against 500, so 250 shows "50/100".
	bar_plus[0].text = (unit.health/10)+"/"+100;
	bar_plus[1].text = (unit.power)+"/"+100;
	bar_plus[2].text = (unit.accuracy)+"/"+100;
	bar_plus[3].text = (armor/5)+"/"+100;
	bar_plus[4].text = (unit.lider)+"/"+100;
	
	bar_plus[0].count_1 = unit.health;
	bar_plus[0].count_0 = 1000;
	bar_plus[1].count_1 = unit.power;
	bar_plus[1].count_0 = 100;
	bar_plus[2].count_1 = unit.accuracy;
	bar_plus[2].count_0 = 100;
	bar_plus[3].count_1 = armor;
	bar_plus[3].count_0 = 500;
	bar_plus[4].count_1 = unit.lider;
	bar_plus[4].count_0 = 100;
	
	ActivateButton();
	
	// The else-if chain applies one upgrade per frame. button_plus[3] raises lider, and armor has
	// a bar but no button.
	if (button_plus[0].down_pressed)
	{
		// A point adds 10 health or 1 to the other stats, and score drops only when the Add call
		// reports a change.
		if (AddHealth(10))
		{
		 score--;
		}
	}
	else
	if (button_plus[1].down_pressed)
	{
		if (AddPower(1))
		{
		 score--;
		}
	}
	else
	if (button_plus[2].down_pressed)
	{
		if (AddAccuracy(1))
		{
		 score--;
		}
	}
	else
	if (button_plus[3].down_pressed)
	{
		if (AddLider(1))
		{
		 score--;
		}
	}
	
	if (button_ok.down_pressed)
	{
	script_windows.Back();
	PlayerPrefs.SetInt("score", score);
	}
	}
	
	public void Activate()
	{
	unit = script_info.clan[0].units[0];
	if (PlayerPrefs.HasKey("score"))
	{
	score = PlayerPrefs.GetInt("score");
	}
	armor = script_game.CalculateArmor(unit, false);
	if (script_info.add_level) GetComponent<AudioSource>().Play();
	script_info.add_level = false;
	}
	
	void ActivateButton()
	{
	// Each button is enabled only while its stat is below its cap and score is above 0; the
	// opposite test disables it. The enabled flag is written only when it has to change.
	if (unit.health < 1000 && score > 0)
	{
	if (!button_plus[0].enabled) button_plus[0].enabled = true; 
	}
	if (unit.health >= 1000 || score <= 0)
	{
	if (button_plus[0].enabled) button_plus[0].enabled = false;
	}
	if (unit.power < 100 && score > 0)
	{
	if (!button_plus[1].enabled) button_plus[1].enabled = true; 
	}
	if (unit.power >= 100 || score <= 0)
	{
	if (button_plus[1].enabled) button_plus[1].enabled = false;
	}
	if (unit.accuracy < 100 && score > 0)
	{
	if (!button_plus[2].enabled) button_plus[2].enabled = true; 
	}
	if (unit.accuracy >= 100 || score <= 0)
	{
	if (button_plus[2].enabled) button_plus[2].enabled = false;
	}
	if (unit.lider < 100 && score > 0)
	{
	if (!button_plus[3].enabled) button_plus[3].enabled = true; 
	}
	if (unit.lider >= 100 || score <= 0)
	{
	if (button_plus[3].enabled) button_plus[3].enabled = false;
	}
	}
	
	/// <summary>
	/// The Add methods return false and leave the stat unchanged once it has reached its cap (1000
	/// for health, 100 for the others); the cap is tested before the amount is added.
	/// </summary>
	public bool AddHealth(int _num)
	{
	bool result = false;
	if (unit.health < 1000)
	{
	unit.health += _num;
	result = true;
	}
	return result;
	}
	
	public bool AddPower(int _num)
	{
	bool result = false;
	if (unit.power < 100)
	{
	unit.power += _num;
	result = true;
	}
	return result;
	}
	
	public bool AddAccuracy(int _num)
	{
	bool result = false;
	if (unit.accuracy < 100)
	{
	unit.accuracy += _num;
	result = true;
	}
	return result;
	}
	
	public bool AddLider(int _num)
	{
	bool result = false;
	if (unit.lider < 100)
	{
	unit.lider += _num;
	result = true;
	}
	return result;
	}
}

/*
 * Draws the same kind of grouped, scrollable panel as gui_units_info, but over ClassGlobalMapUnit
 * entries held directly in global_unit. A title row shows a localized caption and the total
 * unit_count. Each group then gets a header with its name and count, followed by one row per unit.
 * Each block's background is a button, tinted white for the selected group and gray for the
 * others. select_num is public, and this code changes it only by clamping it into range. Unit rows
 * always show their count, and lord rows are not renamed. ExecuteInEditMode makes it draw in the
 * editor too.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class gui_units_info2 : MonoBehaviour
{
	[SerializeField]
	float font_size = 1f;
	[SerializeField]
	private int index;
	[SerializeField]
	private Vector2 scrollPosition;
	[SerializeField]
	float shadow_size = 0.3f;
	[SerializeField]
	bool shadow = false;
	[SerializeField]
	Vector2 slot_size = new Vector2(0.1f, 0.1f);
	[SerializeField]
	Vector2 scroll_size = new Vector2(0.1f, 0.1f);
	[SerializeField]
	private	Texture2D texture;
	[SerializeField]
	private Vector2 back_round_size = new Vector2(0.01f, 0.01f);
	[SerializeField]
	private Texture2D texture_button;
	[SerializeField]
	private	Texture2D texture_select;
	[SerializeField]
	private AudioClip sound;
	[SerializeField]
	private	GUISkin skin_0;
	[SerializeField]
	private GUIStyle gui_style_text;
	[SerializeField]
	private	bool draw_texture = true;
	[SerializeField]
	private	sc_info script_info;
	[SerializeField]
	sc_language language;

	public int select_num;

	public List<ClassGlobalMapUnit> global_unit = new List<ClassGlobalMapUnit>();
	/// <summary>
	/// Sum of unit_count over all groups, shown in the title. It is left unchanged when global_unit
	/// is empty.
	/// </summary>
	public int unit_count;

	public void Reset()
	{
		// Assigns a fresh list, so any other holder of the old list keeps its contents. Scroll and
		// selection are cleared as well.
		global_unit = new List<ClassGlobalMapUnit>();
		select_num = 0;
		scrollPosition = Vector2.zero;
	}

	void OnGUI()
	{
		float shadow = (Screen.width + Screen.height) * 0.5f/ 1000 * shadow_size;
		Vector2 pos = new Vector2(Screen.width * transform.localPosition.x, Screen.height * transform.localPosition.y);
		Vector2 slot_size_ = new Vector2(Screen.width * slot_size.x, Screen.height * slot_size.y);
		Vector2 scroll_size_ = new Vector2(Screen.width * scroll_size.x, Screen.height * scroll_size.y);
		Vector2 back_round_size_ = new Vector2(Screen.width * back_round_size.x, Screen.height * back_round_size.y);
		Vector2 windows_size = new Vector2(Screen.width * transform.localScale.x, Screen.height * transform.localScale.y);

		if(texture && draw_texture)
		{
			GUI.DrawTexture(new Rect(pos.x - back_round_size_.x, pos.y - back_round_size_.y, windows_size.x + scroll_size_.x + back_round_size_.x*2, windows_size.y + scroll_size_.y + back_round_size_.y*2), texture);
		}

		if(skin_0)
		{
			GUI.skin = skin_0;
			skin_0.verticalScrollbar.fixedWidth = scroll_size_.x;
			skin_0.verticalScrollbarThumb.fixedWidth = scroll_size_.x;
			skin_0.horizontalScrollbar.fixedHeight = scroll_size_.y;
			skin_0.horizontalScrollbarThumb.fixedHeight = scroll_size_.y;

			if(!texture && draw_texture)
				GUI.Box(new Rect(pos.x - back_round_size_.x, pos.y - back_round_size_.y, windows_size.x + scroll_size_.x + back_round_size_.x*2, windows_size.y + scroll_size_.y + back_round_size_.y*2), texture);
		}
			
		// Content height is one title slot plus unit.Count + 2 slots per group. Groups with 2 and
		// 0 units give 1 + 4 + 2 = 7 slots.
		float add_y_pos = slot_size_.y;
		for(int o = 0; o < global_unit.Count; o++)
		{
			add_y_pos += slot_size_.y * (global_unit[o].unit.Count + 2);
		}

		// A content width of 1 means only the height scrolls.
		scrollPosition = GUI.BeginScrollView(new Rect(pos.x, pos.y, windows_size.x + scroll_size_.x, windows_size.y + scroll_size_.y), scrollPosition, new Rect(0, 0, 1, add_y_pos));

		bool but_0 = GUI.Button(new Rect(0, 0, slot_size_.x, slot_size_.y), string.Empty);
		
		if (gui_style_text != null)
		{
			float y_pos = slot_size_.y;
			
			if(global_unit.Count > 0)
			{
				unit_count = 0;
				
				for(int o = 0; o < global_unit.Count; o++)
				{
					ClassGlobalMapUnit	cugm = global_unit[o];
					unit_count += global_unit[o].unit_count;
					
					if(o == select_num)
					{
						GUI.color = Color.white;
					}
					else
					{
						GUI.color = Color.gray;
					}
					bool but = GUI.Button(new Rect(0, y_pos, slot_size_.x, slot_size_.y * (cugm.unit.Count + 2)), string.Empty);
					// Reset to white so the unit and header labels are not tinted gray.
					GUI.color = Color.white;
					
					// Depends only on screen size but is set per group. At 1920x1080 integer
					// division gives 3000/3/100 = 10, which is then multiplied by (1 + font_size).
					gui_style_text.fontSize = (int)((Screen.width + Screen.height)/3/100 * (1 + font_size));
					// The group's rows use its clan colour, with alpha forced to 1.
					gui_style_text.normal.textColor = new Color(script_info.clan[cugm.clan].color.r, script_info.clan[cugm.clan].color.g, script_info.clan[cugm.clan].color.b);
					for(int j = 0; j < cugm.unit.Count; j++)
					{
						// The count is always appended, so a single unit shows "(1)".
						string name_temp = language.unit_type.language[language.language].text[script_info.clan[cugm.unit[j].clan].units[cugm.unit[j].type].name_index] + "-" + script_info.clan[cugm.unit[j].clan].nation + "(" + cugm.unit[j].count + ")";

						if(texture_button)
						{
							GUI.DrawTexture(new Rect(slot_size_.x/10, y_pos + slot_size_.y + slot_size_.y * j, slot_size_.x - slot_size_.x/5, slot_size_.y * 0.9f), texture_button);
						}

						if(this.shadow) 
						{
							GUI.color = Color.black;
							GUI.Label(new Rect(shadow, y_pos + slot_size_.y + slot_size_.y * j + shadow, slot_size_.x, slot_size_.y), name_temp, gui_style_text);
						}
						
						GUI.color = Color.white;
						GUI.Label(new Rect(0, y_pos + slot_size_.y + slot_size_.y * j, slot_size_.x, slot_size_.y), name_temp, gui_style_text);
					}
					
					
					// The clamp runs inside the loop, before this group's highlight check. With an
					// empty list it never runs, so select_num can stay out of range.
					if(select_num >= global_unit.Count)
					{
						select_num = global_unit.Count - 1;
					}

					// The header shows the group's name and its unit_count field, not the number
					// of rows.
					string name = cugm.name + "(" + global_unit[o].unit_count + ")";
					
					if(this.shadow)
					{
						GUI.color = Color.black;
						GUI.Label(new Rect(shadow, y_pos + shadow, slot_size_.x, slot_size_.y), name, gui_style_text);
					}
					GUI.color = Color.white;
					GUI.Label(new Rect(0, y_pos, slot_size_.x, slot_size_.y), name, gui_style_text);
					
					if(o == select_num && texture_select)
					{
						// Drawn after the labels, covering the header and all unit rows of the
						// selected group.
						GUI.DrawTexture(new Rect(0, y_pos, slot_size_.x, slot_size_.y * (cugm.unit.Count + 2)), texture_select);
					}
					
					// Uses the same step as add_y_pos, so the blocks fill exactly the scroll
					// content.
					y_pos += slot_size_.y * (cugm.unit.Count + 2);
				}
			}
			
			// Restores white so the title does not take the last group's clan colour.
			gui_style_text.normal.textColor = Color.white;
			
			if(language.gwn_other.language.Count > 0)
			{
				if(this.shadow)
				{
					GUI.color = Color.black;
					// The caption is entry 13 of the gwn_other table. Here a space separates it
					// from the total.
					GUI.Label(new Rect(shadow, shadow, slot_size_.x, slot_size_.y), language.gwn_other.language[language.language].text[13] + " (" + unit_count + ")", gui_style_text);
				}
				GUI.color = Color.white;
				GUI.Label(new Rect(0, 0, slot_size_.x, slot_size_.y), language.gwn_other.language[language.language].text[13] + " (" + unit_count + ")", gui_style_text);
			}
		}
		GUI.EndScrollView();
	}
}

/*
 * Draws a scrollable IMGUI panel of the groups in global_unit. Each group is a block with a header
 * showing its name and unit_count, followed by one row per unit. A title row on top shows a
 * localized caption and the sum of all unit_count values. Each block is a single button, tinted
 * white when selected and gray otherwise. A click selects the block, plays a sound and reports its
 * index to script_windows, or to script_global_windows with 0 as the second argument. Layout
 * follows the transform's localPosition and localScale as screen fractions, and ExecuteInEditMode
 * makes it draw in the editor as well.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class gui_units_info : MonoBehaviour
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
	private	windows script_windows;
	[SerializeField]
	private global_windows script_global_windows;
	[SerializeField]
	sc_language language;
	public int select_num;
	/// <summary>
	/// Each entry's global_unit field holds the ClassGlobalMapUnit that gets drawn.
	/// </summary>
	public List<sc_global_unit> global_unit = new List<sc_global_unit>();
	/// <summary>
	/// Total shown in the title. It is recomputed only while global_unit is non-empty, so an empty
	/// list keeps the previous total.
	/// </summary>
	public int unit_count;

	public void Reset()
	{
		// Assigns a fresh list, so any other holder of the old list keeps its data.
		global_unit = new List<sc_global_unit>();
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
			
		// Every group takes unit.Count + 2 slot heights: a header, one row per unit and one spare
		// row. The title adds one more slot. Groups with 3 and 1 units give 1 + 5 + 3 = 9 slots of
		// content.
		float add_y_pos = slot_size_.y;
		for(int o = 0; o < global_unit.Count; o++)
		{
			add_y_pos += slot_size_.y * (global_unit[o].global_unit.unit.Count + 2);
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
					ClassGlobalMapUnit	cugm = global_unit[o].global_unit;
					unit_count += global_unit[o].global_unit.unit_count;
					
					if(o == select_num)
					{
						GUI.color = Color.white;
					}
					else
					{
						GUI.color = Color.gray;
					}
					// The button covers the whole block, so clicking the header or any unit row
					// selects the group. GUI.color is reset right after, so the labels are not
					// grayed.
					bool but = GUI.Button(new Rect(0, y_pos, slot_size_.x, slot_size_.y * (cugm.unit.Count + 2)), string.Empty);
					GUI.color = Color.white;
					
					gui_style_text.fontSize = (int)((Screen.width + Screen.height)/3/100 * (1 + font_size));
					// The group's rows use its clan colour. The three-argument constructor forces
					// alpha to 1.
					gui_style_text.normal.textColor = new Color(script_info.clan[cugm.clan].color.r, script_info.clan[cugm.clan].color.g, script_info.clan[cugm.clan].color.b);
					for(int j = 0; j < cugm.unit.Count; j++)
					{
						string name_temp = language.unit_type.language[language.language].text[script_info.clan[cugm.unit[j].clan].units[cugm.unit[j].type].name_index] + "-" + script_info.clan[cugm.unit[j].clan].nation;
						// The count is appended only above 1, unlike gui_units2, which shows it
						// above 0.
						if(cugm.unit[j].count > 1)
						{
							name_temp = name_temp + "(" + cugm.unit[j].count + ")";
						}
						// A lord row replaces the unit type text with the group's own name from
						// the unit_name table.
						if(cugm.unit[j].lord)
						{
							name_temp = language.unit_name.language[language.language].text[cugm.name_index];
						}

						if(texture_button)
						{
							// The button texture is inset by a tenth of the slot width on each
							// side and is 90% of a slot high.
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
					
					
					// This clamp runs inside the loop, so a stale select_num is fixed before this
					// group's highlight check. With an empty list it never runs.
					if(select_num >= global_unit.Count)
					{
						select_num = global_unit.Count - 1;
					}

					string name = cugm.name_text + "(" + cugm.unit_count + ")";
					
					if(this.shadow)
					{
						GUI.color = Color.black;
						GUI.Label(new Rect(shadow, y_pos + shadow, slot_size_.x, slot_size_.y), name, gui_style_text);
					}
					GUI.color = Color.white;
					GUI.Label(new Rect(0, y_pos, slot_size_.x, slot_size_.y), name, gui_style_text);
					
					// The selection texture is drawn after the labels and covers the whole block.
					if(o == select_num && texture_select)
					{
						GUI.DrawTexture(new Rect(0, y_pos, slot_size_.x, slot_size_.y * (cugm.unit.Count + 2)), texture_select);
					}
					
					// Advances by the same block height used for add_y_pos, which keeps drawing
					// and scroll content in step.
					y_pos += slot_size_.y * (cugm.unit.Count + 2);
					
					if(but)
					{
						if(GetComponent<AudioSource>())
						{
							GetComponent<AudioSource>().Play();
						}
						else if(sound)
						{
							AudioSource.PlayClipAtPoint(sound, transform.position);
						}
						
						// Clicks are handled only inside a drawn block, so select_num always ends
						// up in range here.
						select_num = o;
						
						if(script_windows)
						{
							script_windows.SelectList(select_num);
						}
						else if(script_global_windows)
						{
							script_global_windows.SelectList(select_num, 0);
						}
					}
				}
			}
			
			// Restores white so the title is not drawn in the last group's clan colour.
			gui_style_text.normal.textColor = Color.white;
			
			// The caption is entry 13 of the gwn_other table. The check only guards against an
			// empty table.
			if(language.gwn_other.language.Count > 0)
			{
				if(this.shadow)
				{
					GUI.color = Color.black;
					GUI.Label(new Rect(shadow, shadow, slot_size_.x, slot_size_.y), language.gwn_other.language[language.language].text[13] + "(" + unit_count + ")", gui_style_text);
				}
				GUI.color = Color.white;
				GUI.Label(new Rect(0, 0, slot_size_.x, slot_size_.y), language.gwn_other.language[language.language].text[13] + "(" + unit_count + ")", gui_style_text);
			}
		}
		GUI.EndScrollView();
	}
}

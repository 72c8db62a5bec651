/*
 * Draws a scrollable IMGUI list with one button slot per entry in unit. Each slot is labelled with
 * the unit's localized type name, nation and count, and a click picks the selected slot. Position
 * and size come from the transform's localPosition and localScale, read as fractions of the
 * screen, so the object serves as a layout rectangle. A click plays a sound and stores select_num.
 * It then forwards select_num to script_windows, or, when that is unset, to script_global_windows
 * together with select_index. ExecuteInEditMode makes the list draw in the editor as well.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class gui_units2 : MonoBehaviour
{
    [SerializeField]
    private int index;
    [SerializeField]
    private Vector2 scrollPosition;
    [SerializeField]
    float font_size = 1f;
    [SerializeField]
    float shadow_size = 0.3f;
    [SerializeField]
    bool shadow = false;
    [SerializeField]
    Vector2 slot_size = new Vector2(0.1f, 0.1f);
    [SerializeField]
    Vector2 scroll_size = new Vector2(0.1f, 0.1f);
    [SerializeField]
    Vector2 back_round_size = new Vector2(0.01f, 0.01f);
    [SerializeField]
    private Texture2D texture;
    [SerializeField]
    private Texture2D texture_select;
    [SerializeField]
    private Texture2D level_up;
    [SerializeField]
    private AudioClip sound;
    [SerializeField]
    private GUISkin skin_0;
    [SerializeField]
    private GUIStyle gui_style_text;
    [SerializeField]
    sc_info script_info;
    [SerializeField]
    windows script_windows;
    [SerializeField]
    sc_language language;
    [SerializeField]
    global_windows script_global_windows;

    public int select_num;
    public int select_index;
    public List<ClassGlobalTypeUnit> unit = new List<ClassGlobalTypeUnit>();

    /// <summary>
    /// Unity also calls Reset when the component is added or reset from the inspector. It clears
    /// the selection and the scroll offset but keeps the unit list.
    /// </summary>
    public void Reset()
    {
        select_num = 0;
        scrollPosition = Vector2.zero;
    }

    void OnGUI()
    {
        // The shadow offset in pixels scales with the average of screen width and height. At
        // 1280x720 with shadow_size 0.3 it is 2000*0.5/1000*0.3 = 0.3.
        float shadow = (Screen.width + Screen.height) * 0.5f/ 1000 * shadow_size;
        Vector2 pos = new Vector2(Screen.width * transform.localPosition.x, Screen.height * transform.localPosition.y);
        Vector2 slot_size_ = new Vector2(Screen.width * slot_size.x, Screen.height * slot_size.y);
        Vector2 scroll_size_ = new Vector2(Screen.width * scroll_size.x, Screen.height * scroll_size.y);
        Vector2 back_round_size_ = new Vector2(Screen.width * back_round_size.x, Screen.height * back_round_size.y);
        Vector2     windows_size = new Vector2(Screen.width * transform.localScale.x, Screen.height * transform.localScale.y);

        if(texture)
        {
            // The background reaches back_round_size_ past the view on every side and includes the
            // scrollbar's width and height.
            GUI.DrawTexture(new Rect(pos.x - back_round_size_.x, pos.y - back_round_size_.y, windows_size.x + scroll_size_.x + back_round_size_.x*2, windows_size.y + scroll_size_.y + back_round_size_.y*2), texture);
        }

        if(skin_0)
        {
            GUI.skin = skin_0;
            // These writes change the skin asset itself, so every other user of skin_0 gets the
            // same scrollbar sizes.
            skin_0.verticalScrollbar.fixedWidth = scroll_size_.x;
            skin_0.verticalScrollbarThumb.fixedWidth = scroll_size_.x;
            skin_0.horizontalScrollbar.fixedHeight = scroll_size_.y;
            skin_0.horizontalScrollbarThumb.fixedHeight = scroll_size_.y;

            if(!texture)
                GUI.Box(new Rect(pos.x - back_round_size_.x, pos.y - back_round_size_.y, windows_size.x + scroll_size_.x + back_round_size_.x*2, windows_size.y + scroll_size_.y + back_round_size_.y*2), texture);
        }
            

        // Content height is one slot per unit, so scrolling starts only once the slots exceed the
        // window height.
        scrollPosition = GUI.BeginScrollView(new Rect(pos.x, pos.y, windows_size.x + scroll_size_.x, windows_size.y + scroll_size_.y), scrollPosition, new Rect(0, 0, slot_size_.x, slot_size_.y * unit.Count));

        // Pulls a stale selection back inside the list after units are removed. With an empty list
        // select_num becomes -1, so no slot is highlighted.
        if(select_num >= unit.Count)
        {
            select_num = unit.Count - 1;
        }

        for(int i = 0; i < unit.Count; i++)
        {
            bool but = GUI.Button(new Rect(0, slot_size_.y * i, slot_size_.x, slot_size_.y), string.Empty);
            if (gui_style_text != null)
            {
                // The integer division happens before the float multiply. At 1280x720: 2000/3 =
                // 666, /100 = 6, times (1 + 1) gives 12.
                gui_style_text.fontSize = (int)((Screen.width + Screen.height)/3/100 * (1 + font_size));
                
                string name_t = "Name";

                // Only the table count is checked. The nested lookups through script_info.clan and
                // the language text index straight into those lists.
                if(language.unit_type.language.Count > 0)
                {
                    name_t = language.unit_type.language[language.language].text[script_info.clan[unit[i].clan].units[unit[i].type].name_index] + "-" + script_info.clan[unit[i].clan].nation;
                }
                
                // The count is shown only when positive.
                if(unit[i].count > 0)
                {
                    name_t = name_t + "(" + unit[i].count + ")";
                }
                
                // The field shadow, not the local offset of the same name, decides whether a black
                // copy is drawn first, shifted down and right.
                if(this.shadow) 
                {
                    GUI.color = Color.black;
                    GUI.Label(new Rect(shadow, slot_size_.y * i + shadow, slot_size_.x, slot_size_.y), name_t, gui_style_text);
                }
                
                GUI.color = Color.white;
                GUI.Label(new Rect(0, slot_size_.y * i, slot_size_.x, slot_size_.y), name_t, gui_style_text);
            }
            
            if(texture_select && i == select_num)
            {
                GUI.DrawTexture(new Rect(0, slot_size_.y * i, slot_size_.x, slot_size_.y), texture_select);
            }
            // The level-up icon is a square 70% of the slot height, inset 15% from the slot's left
            // and top edges. It appears when experience exceeds experience_max and the unit type
            // has a next_solder entry.
            if(level_up && unit[i].experience > unit[i].experience_max && script_info.clan[unit[i].clan].units[unit[i].type].next_solder.Length > 0)
            {
                GUI.DrawTexture(new Rect(slot_size_.y * 0.15f, slot_size_.y * 0.15f + slot_size_.y * i, slot_size_.y * 0.7f, slot_size_.y * 0.7f), level_up);
            }
            if(but)
            {
                // An AudioSource on this object takes priority. Otherwise sound plays once at the
                // object's position.
                if(GetComponent<AudioSource>())
                {
                    GetComponent<AudioSource>().Play();
                }
                else if(sound)
                {
                    AudioSource.PlayClipAtPoint(sound, transform.position);
                }
                
                select_num = i;
                
                if(script_windows)
                {
                    script_windows.SelectList(select_num);
                }
                else if(script_global_windows)
                {
                    script_global_windows.SelectList(select_num, select_index);
                }
            }
        }
        GUI.EndScrollView();
    }

}

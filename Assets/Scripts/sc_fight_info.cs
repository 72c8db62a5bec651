/*
 * Component that holds the settings and results of one fight in public fields for other scripts to
 * fill and read. Fields ending in _0 and _1 come in pairs of the same type, one for each of two
 * sides. It has no logic beyond keeping its GameObject alive across scene loads.
 */
using System.Collections.Generic;
using UnityEngine;

public class sc_fight_info : MonoBehaviour
{
    public int[] tower;
    public int gate;
    public int clan;
    public int arena;
    public int flag;
    public int gate_weapon;
    public int fon_castle;
    public ClassBooty booty;
    public ClassFIInfo info;
    public int team;
    public int[] type_castle;
    public int landscape;
    public int unit_loss_0;
    public int unit_loss_1;
    public int buisness_type;
    public List<ClassGlobalMapUnit> FU_0 = new List<ClassGlobalMapUnit>();
    public List<ClassGlobalMapUnit> FU_1 = new List<ClassGlobalMapUnit>();
    public List<int> siege_weapon_0 = new List<int>();
    public List<int> siege_weapon_1 = new List<int>();
    public List<int> siege_weapon_player = new List<int>();
    public List<ClassFightTeam> team_set = new List<ClassFightTeam>();
    public List<ClassGlobalTypeUnit> prisoner = new List<ClassGlobalTypeUnit>();
    public List<ClassWar> war = new List<ClassWar>();
    
    private void Start()
    {
        // Called in Start, so the object persists only if Start has run before the next scene
        // load.
        DontDestroyOnLoad(gameObject);
    }
}

/// <summary>
/// Four integer counts of siege items; stored in sc_fight_info.team_set.
/// </summary>
[System.Serializable]
public class ClassFightTeam
{
    public int siege_ram;
    public int siege_ram2;
    public int siege_tower;
    public int fire_stone;
}

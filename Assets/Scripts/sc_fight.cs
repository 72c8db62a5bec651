/*
 * Runs one battle scene. Awake reads battle settings from PlayerPrefs, and one second after Start
 * a per-team roster is built, either from the sc_fight_info object or from a generated test
 * roster. Each team gets a share of the fight_scale cap, and the chosen units plus any catapults
 * are queued in FU. Update then spawns that queue one entry at a time into a grid around each
 * team's spawn point, tracking the grid in the matching fight_sit slot. Once the queue is empty
 * and one side has no units left, losses are written back into script_fi, the survivors cheer and
 * an end window opens. SaveUnits persists the result, and Restart resets per-team placement for
 * another run.
 */
using UnityEngine;
using System.Collections.Generic;

public class sc_fight : MonoBehaviour {

    public bool update_solders = true;                          //обновлять ли солдат
    public bool rotate_points = true;                           //поворачивать ли в точки

    public bool castle = false;                                 //режим замка
    public bool near_battle = false;                            //произведение битвы без начальной позиции
    public bool start_points = false;                           //начать в статичных точках
    public bool water_fight = false;                            //морская катапульта

    public bool catapults_active = true;                        //катапульты активны
    public bool rams_active = true;                             //тараны активны
    public bool towers_active = true;                           //башни активны
    public bool fire_stone_active = true;                       //огненные снаряды активны

    public bool can_attack = false;

    /// <summary>
    /// Spawn queue. CreateFight always takes entry 0 and removes it, while LoadRecources walks it
    /// by lr_index without removing anything.
    /// </summary>
    public List<ClassFU> FU = new List<ClassFU>();              //List (u)nits (f)ight
    /// <summary>
    /// One entry per soldier. LoadFightUnits adds the same ClassFU object count times, so all
    /// soldiers of one type share a single global_unit.
    /// </summary>
    public List<ClassFU> FU_all_0 = new List<ClassFU>();
    public List<ClassFU> FU_all_1 = new List<ClassFU>();
    public List<ClassGlobalUnit> unit_0 = new List<ClassGlobalUnit>();
    public List<ClassGlobalUnit> unit_1 = new List<ClassGlobalUnit>();
    public List<Vector3> points_archer = new List<Vector3>();   //точки стрелков
    public List<Vector3> points_sworder = new List<Vector3>();  //точки атаки
    public List<Vector3> points_attack = new List<Vector3>();  //точки ожидания

    /// <summary>
    /// Overwritten in Awake by the stored setting, or by 20 when none is stored, and then capped at
    /// fight_scale_max.
    /// </summary>
    public int fight_scale = 50;                                //макс количество юнитов в бою
    public int fight_scale_max = 300;
    [SerializeField]
    private Transform input_ob;                                 //ирока управления
    [SerializeField]
    private Transform input_canvas_ob;                          //холст управления
    public int unit_all_scale = 50;                             //всего юнитов на поле    
    public int unit_0_scale = 25;                               //кол-во юнитов игрока на поле боя
    public int unit_1_scale = 25;                               //кол-во юнитов противника на поле боя

    /// <summary>
    /// Grid spacing in world units. CreateFight multiplies the grid cursor and the half-size of the
    /// squad by this value, or by step_castle for the defending team in castle mode.
    /// </summary>
    public float step = 2f;                                     //растояние между солдатами
    public float step_castle = 1f;                              //растояние между солдатами в замке
    /// <summary>
    /// Divides the per-team scr_count in CreateFightUnits, so larger values give wider squad rows.
    /// </summary>
    public float squad_width = 1f;                              //ширина отряда
    [SerializeField]
    public Transform enemy_point;                               //точка противника   
    [SerializeField]
    public Transform friend_point;                              //точка игрока      

    [SerializeField]
    private AudioSource audio_horn;                             //звук рога
    [SerializeField]
    private gui_label lab_lr;                                   //текст загрузки ресурсов
    [SerializeField]
    private Transform[] spawn_unit;                             //область размещения юнитов
    [SerializeField]
    private Transform[] spawn_near_fight;                       //область размещения юнитов вблизи
    public ClassTransformList[] sworder_point;                  //точки атаки для мечников атакующих
    public ClassTransformList[] archer_point;                   //точки атаки для стрелков атакующих
    [SerializeField]
    private ClassInt[] spawn_combination;                       //комбинации размещения юнитов по углам карты
    [SerializeField]
    private sc_siege[] siege_tower;                             //осадные орудия игрока
    [SerializeField]
    private sc_siege[] siege_ship;                              //осадные орудия игрока

    /// <summary>
    /// Indexed by team (0 or 1). Each slot holds the grid cursor pos, the spawned count, count_max
    /// and a create flag that is set once count_max is reached.
    /// </summary>
    public ClassFS[] fight_sit;                                 //ситуация на свободной зоне

    /// <summary>
    /// Splits spawn_combination: indices below this value are picked when fight_dis is 1, and
    /// indices from it up to the end when fight_dis is 2.
    /// </summary>
    public int fight_far_commbin;
    //---загрузка ресурсов---
    public bool load_recources = false;                         //производится загрузка ресурсов
    public bool horses = false;
    //---подготовка к бою---
    private int fight_dis = 0;                                  //дистанция между отрядами (0 - нет(на виду), 1 - метр, 2 - далеко)
    [HideInInspector]
    public sc_info script_info;                                 //скрипт информации 
    [HideInInspector]
    public sc_fight_info script_fi;                             //скрипт информация для битвы

    /// <summary>
    /// DeathUnit adds one global_unit reference per death, so list counts equal recorded deaths
    /// rather than distinct types.
    /// </summary>
    public ClassAutoFightUnit unit_loss;                        //кол-во потерянных юнитов в бою
    public int unit_count_0 = 0;                                //кол-во юнитов игрока на боевой зоне 
    public int unit_count_1 = 0;                                //кол-во юнитов противника на боевой зоне 
    public int unit_start_count_0 = 0;                          //стартовое кол-во юнитов игрока на боевой зоне 
    public int unit_start_count_1 = 0;                          //стартовое кол-во юнитов противника на боевой зоне 
    /// <summary>
    /// The stored setting times 1000. CreateFight sets fight_timer to its negative, so the value is
    /// counted in CreateFight calls, one per frame.
    /// </summary>
    public int fight_time = 0;                                  //время ожидания после объявления боя

    private sc_game script_game;                                //скрипт игры
    [SerializeField]
    private windows script_windows;                             //окна
    [SerializeField]
    private sc_gate script_gate;                                //ворота
    public int archer_num = 0;                                  //кол-во стрелков в последнем задании
    public int sworder_num = 0;                                  //кол-во атакующих в последнем задании
    public int attack_num = 0;
    /// <summary>
    /// Frame counter for CreateFight. It goes negative during the pre-battle wait, and Update shows
    /// a countdown bar while it is below zero.
    /// </summary>
    public int fight_timer = 0;
    public int fight_timer_max = 2;
    /// <summary>
    /// Taken from script_fi.team. Mathf.Abs(tactic_team - 1) is used throughout for the other team,
    /// so 0 maps to 1 and 1 maps to 0.
    /// </summary>
    public int tactic_team = -1;
    public bool winner = false;
    public bool restart = false;
    /// <summary>
    /// Set on the player unit's first death, so DeathUnit ignores any later death reported for a
    /// player unit.
    /// </summary>
    private bool player_loss = false;
    public int defence_angle = -90;
    public int attack_angle = 90;
    //---панель загрузки ресурсов---
    private int lr_timer = 0;
    /// <summary>
    /// LoadRecources handles one queue entry only when lr_timer exceeds this. With 1 the counter
    /// runs 1, 2 and then resets, so one entry is handled every second frame.
    /// </summary>
    private int lr_timer_max = 1;
    /// <summary>
    /// Index of the next FU entry to load. Update also uses it for the loading bar.
    /// </summary>
    public int lr_index = 0;

    /// <summary>
    /// Team of the last entry CreateFight looked at when a wait is configured, used to detect the
    /// switch to team 1 entries.
    /// </summary>
    private int set_team = 0;
    /// <summary>
    /// Accumulates Time.deltaTime. UpdateSolders checks for victory only after 5 seconds and resets
    /// this after each finish.
    /// </summary>
    private float update_coldiers_timer = 0f;

    //--------------------------------------------------------------------------------------//
    // проверка и запуск
    void Awake () {
        // Unity calls Awake even when the component is disabled, so this skips all setup in that
        // case.
        if (!this.enabled)
            return;
        //скрипты
        script_game = GameObject.Find("Game").GetComponent<sc_game>();
        script_info = GameObject.Find("Info").GetComponent<sc_info>();
        if (GameObject.Find("FightInfo"))
            script_fi = GameObject.Find("FightInfo").GetComponent<sc_fight_info>();        
        //------размер армий------
        if (PlayerPrefs.HasKey("fight_scale"))
            fight_scale = PlayerPrefs.GetInt("fight_scale");
        else
            fight_scale = 20;
        if (fight_scale > fight_scale_max)
            fight_scale = fight_scale_max;
        //------режим битвы------
        fight_dis = PlayerPrefs.GetInt("fight_dis");
        //------время ожидания------
        if (!castle && !near_battle)
            fight_time = PlayerPrefs.GetInt("fight_time") * 1000;
        //------строительство------
        if (horses && PlayerPrefs.GetInt("horses") == 0)
            horses = false;
        // A missing key also reads as 0, so the catapult, ram, tower and fire-stone toggles stay
        // on only when their keys are stored as non-zero.
        if (PlayerPrefs.GetInt("catapults_active") == 0)
            catapults_active = false;
        if (PlayerPrefs.GetInt("rams_active") == 0)
            rams_active = false;
        if (PlayerPrefs.GetInt("towers_active") == 0)
            towers_active = false;
        if (PlayerPrefs.GetInt("fire_stone_active") == 0)
            fire_stone_active = false;
        //------текст загрузки ресурсов------
        if (lab_lr)
            lab_lr.enabled = load_recources;
        //------вычисление осадного вооружения------
        if (script_fi) {
            // Gate health scales with the gate level from script_fi, for example level 3 gives
            // 6000.
            tactic_team = script_fi.team;
            if (script_gate)
                script_gate.health = script_fi.gate * 2000;
        }
    }
    //--------------------------------------------------------------------------------------//
    // старт боя
    void Start () {
        // Units are created by a delayed call one second later, not during Start.
        Invoke("AddUnits", 1f);
        if (script_fi) {
            script_windows.global_unit_0 = script_fi.FU_0;
            script_windows.global_unit_1 = script_fi.FU_1;
        }
    }
    //--------------------------------------------------------------------------------------//
    // создание боя
    public void AddUnits() {
        if (audio_horn)
            audio_horn.Play();
        // Without fight info, a fixed test battle is built: 100 player entries against 20 enemy
        // entries, with archers and swordsmen on both sides, no horses and a non-archer player.
        if (script_fi)
            LoadFightUnits();
        else
            LoadTestUnits(100, 20, true, true, true, true, false, false, false);            
    }
    //--------------------------------------------------------------------------------------//
    // начало боя
    void Update() {
        // Debug keys. Y kills up to ten player-team units, U kills enemy units, and P spawns two
        // units at the first two spawn areas.
        if (Input.GetKeyUp(KeyCode.Y))
            Damage0();
        if (Input.GetKeyUp(KeyCode.U))
            Damage1();
        if (Input.GetKeyUp(KeyCode.P)) {
            script_game.CreateUnit(null, 1, 3, spawn_unit[0].position, spawn_unit[0].eulerAngles, true, 0, 0, true);
            script_game.CreateUnit(null, 1, 0, spawn_unit[1].position, spawn_unit[1].eulerAngles, false, 1, 0, true);
        }
        // While the camera arrow has no target, it is pointed at a random living enemy.
        if (script_game.script_player.script_camera.arrow && !script_game.script_player.script_camera.arrow.target && script_game.team_units[1]._transform.Count > 0) {
            script_game.script_player.script_camera.arrow.target = script_game.team_units[1]._transform[Random.Range(0, script_game.team_units[1]._transform.Count)];
            script_game.script_player.script_camera.arrow.gameObject.SetActive(true);
        }

        // Loading and spawning never run in the same frame, so spawning starts only after
        // LoadRecources clears load_recources.
        if (load_recources)
            LoadRecources();
        else
            CreateFight();
        if (update_solders)
            UpdateSolders();

        if (lr_index < FU.Count) {
            if (!script_game.script_player.script_input.bar_tarhsform.gameObject.activeSelf)
                script_game.script_player.script_input.bar_tarhsform.gameObject.SetActive(true);
            // The bar's target scale is 1 / (FU.Count / lr_index), which is lr_index / FU.Count.
            // For example, 10 of 40 gives 0.25, and lr_index 0 gives 1 / infinity, which is 0. The
            // width moves toward the target by Lerp with a factor of 3 × deltaTime.
            script_game.script_player.script_input.bar.localScale = new Vector3(Mathf.Lerp(script_game.script_player.script_input.bar.localScale.x, 1f / ((float)FU.Count / lr_index), Time.deltaTime * 3f), 1f, 1f);
            script_game.script_player.script_input.text_bar.text = script_game.language.gwn_other.language[script_game.language.language].text[70];                
        } 
        else if (fight_timer < 0) {
            if (!script_game.script_player.script_input.bar_tarhsform.gameObject.activeSelf)
                script_game.script_player.script_input.bar_tarhsform.gameObject.SetActive(true);
            // During the wait the target is |fight_timer| / fight_time. It starts at 1 and shrinks
            // to 0, for example fight_time 5000 with fight_timer -1250 gives 0.25.
            script_game.script_player.script_input.bar.localScale = new Vector3(Mathf.Lerp(script_game.script_player.script_input.bar.localScale.x, 1f / ((float)fight_time / Mathf.Abs(fight_timer)), Time.deltaTime * 3f), 1f, 1f);
            script_game.script_player.script_input.text_bar.text = script_game.language.gwn_other.language[script_game.language.language].text[69];
        } 
        else if (script_game.script_player.script_input.bar_tarhsform.gameObject.activeSelf)
            script_game.script_player.script_input.bar_tarhsform.gameObject.SetActive(false);
    }
    //--------------------------------------------------------------------------------------//
    // загрузка боя
    private void CreateFight() {
        if (FU.Count > 0) {
            fight_timer++;
            // With fight_timer_max 2 the counter reaches 2 on every second call, so one entry
            // spawns every other frame.
            if (fight_timer >= fight_timer_max) {
                ClassFU _f_u = FU[0];
                ClassFS _f_s = fight_sit[_f_u.team];;
                Vector3 _pos;
                RaycastHit _hitInfo;
                Transform _man;
                sc_man_new _s_man = null;
                sc_bot_new _s_bot = null;                

                // Every switch from team 0 entries to team 1 entries starts the wait and returns
                // without spawning. The same entry spawns once fight_timer climbs from -fight_time
                // back to fight_timer_max. With the queue ordered as team 0 units, team 1 units,
                // then team 0 and team 1 catapults, the wait happens before the team 1 units and
                // again before the team 1 catapults.
                if (set_team != _f_u.team && fight_time > 0) {
                    set_team = _f_u.team;
                    if (set_team == 1) {
                        fight_timer = -fight_time;
                        return;
                    }
                }

                float _st = step;
                if (castle && _f_u.team == tactic_team)
                    _st = step_castle;
                // Half the squad's size in world units, used to centre the block. For example,
                // squad_width 5 and height 4 with step 2 give (5, 4).
                Vector2 _sq_whd = new Vector2(_f_s.squad_width * _st / 2f, _f_s.squad_height * _st / 2f);
                // Grid column pos.x runs along local +x and row pos.y along local −z. Shifting by
                // −half width and +half height centres the block on point, and TransformPoint
                // applies the point's rotation. For example, cell (0,0) with the half-size above
                // maps to local (−5, 0, 4).
                _pos = _f_u.point.TransformPoint(new Vector3(_f_s.pos.x * _st, 0, -_f_s.pos.y * _st) + new Vector3(-_sq_whd.x, 0, + _sq_whd.y));
                if (!_f_u.catapult)
                    _pos += new Vector3(Random.Range(-_st / 2, _st / 2), 0, Random.Range(-_st / 2, _st / 2));
                // Casts down from 200 units above with a range of 500 to snap the position to the
                // ground. On a miss the unsnapped position is kept.
                if (Physics.Raycast(_pos + new Vector3(0, 200, 0), Vector3.down, out _hitInfo, 500)) {
                    _pos = _hitInfo.point;
                }

                if (_f_u.catapult) {
                    // Uses the first object of the catapult's entry in script_info.objects.
                    // LoadRecources skips catapult entries, so this prefab is not filled by the
                    // loading step.
                    Transform _cot_ob = (Transform)Instantiate(script_info.objects[_f_u.catapult_index].objects[0], _pos, _f_u.point.rotation);
                    sc_siege _cot = _cot_ob.GetComponent<sc_siege>();
                    _cot.team = _f_u.team;
                    _cot.player = _f_u.player_unit;
                    // The catapult squad GUI is parented at zero local offset and rotation, and
                    // its reference is stored on the siege script.
                    Transform _cot_squ_ob = (Transform)Instantiate(script_game.squad_catapult);
                    _cot_squ_ob.parent = _cot_ob;
                    _cot_squ_ob.localPosition = Vector3.zero;
                    _cot_squ_ob.localEulerAngles = Vector3.zero;
                    sc_scuad_soldier _cot_squ = _cot_squ_ob.GetComponent<sc_scuad_soldier>();
                    _cot_squ.SetTeam(_f_u.team, false);
                    _cot.script_squad_gui = _cot_squ;
                } 
                else if (!_f_u.catapult) {
                    // CreateUnit must return an object with sc_man_new. A sc_bot_new component is
                    // optional and gets a back-reference only when present.
                    _man = script_game.CreateUnit(_f_u.unit, 0, 0, _pos, _f_u.point.eulerAngles, _f_u.player, _f_u.team, 0, true);
                    _s_man = _man.GetComponent<sc_man_new>();
                    if (_man.GetComponent<sc_bot_new>()) {
                        _s_bot = _man.GetComponent<sc_bot_new>();
                        _s_bot.script_fight = this;
                    }
                    _s_man.script_fight = this;
                    _s_man.fight_unit = _f_u;
                    // In castle mode every bot, whatever its team, gets tactic_team and the
                    // defence flag.
                    if (castle && _s_bot) {
                        _s_bot.castle = true;
                        _s_bot.tactic_team = tactic_team;
                        _s_bot.tactic_defence = true;
                    }
                }

                // Catapults also advance their team's cursor. The row wraps only when pos.x
                // exceeds squad_width, so each row holds squad_width + 1 cells.
                _f_s.count++;
                _f_s.pos.x++;
                if (_f_s.pos.x > _f_s.squad_width) {
                    _f_s.pos.x = 0;
                    _f_s.pos.y++;
                }

                // Removing the front entry and resetting the timer starts the next spacing
                // interval.
                FU.RemoveAt(0);
                fight_timer = 0;
                // When the team that is not tactic_team finishes spawning, both siege ships open
                // their platforms if their open_platform flag is set.
                if (_f_s.count >= _f_s.count_max) {
                    _f_s.create = true;
                    if (siege_ship != null && siege_ship.Length > 0) {
                        if (fight_sit[Mathf.Abs(tactic_team - 1)].create) {
                            if (siege_ship[0].GetComponent<sc_siege_tower>().open_platform)
                                siege_ship[0].GetComponent<sc_siege_tower>().OpenPlatform();
                            if (siege_ship[1].GetComponent<sc_siege_tower>().open_platform)
                                siege_ship[1].GetComponent<sc_siege_tower>().OpenPlatform();
                        }
                    }
                }
            }
        }
    }
    //--------------------------------------------------------------------------------------//
    // созадния юнитов после выбора боя
    private void LoadFightUnits() {
        input_canvas_ob.gameObject.SetActive(true);
        // _i picks a spawn combination and _r picks which of its two entries team 0 gets.
        int _i = Random.Range(0, spawn_combination.Length);
        int _r = Random.Range(0, 2);
        if (fight_dis == 1)
            _i = Random.Range(0, fight_far_commbin);
        else if (fight_dis == 2)
            _i = Random.Range(fight_far_commbin, spawn_combination.Length);
        // In castle mode team 0's side is the opposite of tactic_team. A near open-field battle
        // always uses combination 0, side 0.
        if (castle)
            _r = Mathf.Abs(tactic_team - 1);
        else if (fight_dis == 0) {
            _i = 0;
            _r = 0;
        }
        // The other side: 0 becomes 1 and 1 becomes 0.
        int _r_1 = Mathf.Abs(_r - 1);
        // Each combination holds two indices into spawn_unit, one per side.
        int _s_0p = spawn_combination[_i].value[_r];
        int _s_1p = spawn_combination[_i].value[_r_1];
        Transform _spawn_0 = spawn_unit[_s_0p];
        Transform _spawn_1 = spawn_unit[_s_1p];
        // Near battles ignore the combination's points and index spawn_near_fight directly by
        // side.
        if (fight_dis == 0 && !castle) {
            _spawn_0 = spawn_near_fight[_r];
            _spawn_1 = spawn_near_fight[_r_1];
        }
        friend_point = _spawn_0;
        enemy_point = _spawn_1;
        // Each spawn point is turned to face the other, so squads built in CreateFight face the
        // enemy.
        _spawn_0.eulerAngles = Quaternion.LookRotation(_spawn_1.position - _spawn_0.position).eulerAngles;
        _spawn_1.eulerAngles = Quaternion.LookRotation(_spawn_0.position - _spawn_1.position).eulerAngles;

        // Only the first type of the first team 0 squad is flagged as the player, so every copy of
        // that shared ClassFU carries the player flag.
        for (int i = 0; i < script_fi.FU_0.Count; i++) {
            for (int j = 0; j < script_fi.FU_0[i].unit.Count; j++) {
                ClassGlobalTypeUnit stu = script_fi.FU_0[i].unit[j];
                ClassFU _u_s;
                _u_s = new ClassFU();
                if (i == 0 && j == 0)
                    _u_s.player = true;
                _u_s.global_unit = stu;
                _u_s.point = _spawn_0;
                _u_s.team = 0;
                _u_s.flag = script_fi.FU_0[i].flag;
                _u_s.unit = script_info.clan[stu.clan].units[stu.type];
                for (int k = 0; k < script_fi.FU_0[i].unit[j].count; k++)
                    FU_all_0.Add(_u_s);
            }
        }

        for (int i = 0; i < script_fi.FU_1.Count; i++) {
            for (int j = 0; j < script_fi.FU_1[i].unit.Count; j++) {
                ClassGlobalTypeUnit stu = script_fi.FU_1[i].unit[j];
                ClassFU _u_s;
                _u_s = new ClassFU();
                _u_s.global_unit = stu;
                _u_s.point = _spawn_1;
                _u_s.team = 1;
                _u_s.flag = script_fi.FU_1[i].flag;
                _u_s.unit = script_info.clan[stu.clan].units[stu.type];
                for (int k = 0; k < script_fi.FU_1[i].unit[j].count; k++)
                    FU_all_1.Add(_u_s);
            }
        }

        // Split fight_scale by roster size, keep each side at least a fifth, then cap each side at
        // its soldier count. For example, 30 against 5 with a scale of 50 gives 42/8, then 40/10
        // after the minimum, then 30/20 after the player cap, then 45/5 after the enemy cap.
        // count_max later becomes 30 and 5.
        unit_all_scale = FU_all_0.Count + FU_all_1.Count;
        float _f = (float)fight_scale / unit_all_scale;
        unit_0_scale = (int)(FU_all_0.Count * _f);
        unit_1_scale = fight_scale - unit_0_scale;
        if (unit_0_scale < fight_scale / 5) {
            unit_0_scale = fight_scale / 5;
            unit_1_scale = fight_scale - unit_0_scale;
        }
        if (unit_1_scale < fight_scale / 5) {
            unit_1_scale = fight_scale / 5;
            unit_0_scale = fight_scale - unit_1_scale;
        }
        if (FU_all_0.Count < unit_0_scale) {
            unit_0_scale = FU_all_0.Count;
            unit_1_scale = fight_scale - unit_0_scale;
        }
        if (FU_all_1.Count < unit_1_scale) {
            unit_1_scale = FU_all_1.Count;
            unit_0_scale = fight_scale - unit_1_scale;
        }
        // Order matters: soldiers are queued first and catapults are appended behind them.
        // CalculateUnits then records the starting counts on its first call.
        CreateFightUnits();
        AddCatapults(_spawn_0, _spawn_1);
        CalculateUnits();
    }
    //--------------------------------------------------------------------------------------//
    // созадния тестовых юнитов, для тестового запуска
    private void LoadTestUnits(int _count_0, int _count_1, bool _archer_p, bool _swordsman_p, bool _archer_e, bool _swordsman_e, bool _player_archer, bool _horse_e, bool _horse_p) {
        input_canvas_ob.gameObject.SetActive(true);
        // _i starts at 0 here, so a random combination is chosen only when fight_dis is 1 or 2.
        int _i = 0;
        int _r = Random.Range(0, 2);
        if (fight_dis == 1)
            _i = Random.Range(0, fight_far_commbin);
        else if (fight_dis == 2)
            _i = Random.Range(fight_far_commbin, spawn_combination.Length);
        if (castle)
            _r = Mathf.Abs(tactic_team - 1);
        else if (fight_dis == 0) {
            _i = 0;
            _r = 0;
        }
        int _r_1 = Mathf.Abs(_r - 1);
        int _s_0p = spawn_combination[_i].value[_r];
        int _s_1p = spawn_combination[_i].value[_r_1];
        Transform _spawn_0 = spawn_unit[_s_0p];
        Transform _spawn_1 = spawn_unit[_s_1p];
        if (fight_dis == 0 && !castle) {
            // Here the near spawn points are indexed with the combination's entries rather than
            // with the side.
            _spawn_0 = spawn_near_fight[_s_0p];
            _spawn_1 = spawn_near_fight[_s_1p];
        }
        friend_point = _spawn_0;
        enemy_point = _spawn_1;
        if (rotate_points) {
            _spawn_0.eulerAngles = Quaternion.LookRotation(_spawn_1.position - _spawn_0.position).eulerAngles;
            _spawn_1.eulerAngles = Quaternion.LookRotation(_spawn_0.position - _spawn_1.position).eulerAngles;
        }

        // Each test entry gets its own ClassFU and ClassGlobalTypeUnit with count 10. Entry 0 is
        // the player and a lord.
        for (int i = 0; i < _count_0; i++) {
            ClassFU _f_u;
            _f_u = new ClassFU();
            _f_u.global_unit = new ClassGlobalTypeUnit();
            _f_u.unit = new ClassGlobalUnit();
            if (i == 0) {
                _f_u.player = true;
                _f_u.global_unit.lord = true;
            }
            _f_u.global_unit.clan = 1;
            _f_u.global_unit.type = 3;
            _f_u.global_unit.count = 10;

            // Archer units fill the first half when archers are enabled, with the player slot
            // included only when _player_archer is set. Archer units also fill every non-player
            // slot when swordsmen are disabled. Otherwise the player gets clan 0's unit 0 and the
            // rest get swordsman units.
            if ((_archer_p && i < _count_0 / 2 && (i != 0 || (i == 0 && _player_archer))) || !_swordsman_p && i != 0) {
                if(_horse_p)
                    _f_u.unit = script_info.clan[1].units[13];
                else
                    _f_u.unit = script_info.clan[11].units[11];
            }
            else if(i == 0)
                _f_u.unit = script_info.clan[0].units[0];
            else if (_horse_p)
                _f_u.unit = script_info.clan[1].units[12];
            else
                _f_u.unit = script_info.clan[1].units[10];
            // In near mode entries use spawn_near_fight[0] and [1] directly, not the _spawn_0 and
            // _spawn_1 chosen above.
            if (fight_dis == 0 && !castle)
                _f_u.point = spawn_near_fight[0];
            else
                _f_u.point = spawn_unit[_s_0p];
            _f_u.team = 0;
            FU_all_0.Add(_f_u);
        }

        for (int i = 0; i < _count_1; i++) {
            ClassFU _f_u;
            _f_u = new ClassFU();
            _f_u.global_unit = new ClassGlobalTypeUnit();
            _f_u.unit = new ClassGlobalUnit();
            _f_u.global_unit.clan = 1;
            _f_u.global_unit.type = 3;
            _f_u.global_unit.count = 10;
            if (_archer_e && i < _count_1 / 2 || !_swordsman_e) {
                if (_horse_e)
                    _f_u.unit = script_info.clan[16].units[13];
                else
                    _f_u.unit = script_info.clan[11].units[11];
            }
            else if (_horse_e)
                _f_u.unit = script_info.clan[16].units[12];
            else
                _f_u.unit = script_info.clan[12].units[9];
            if (fight_dis == 0 && !castle)
                _f_u.point = spawn_near_fight[1];
            else

                _f_u.point = spawn_unit[_s_1p];
            _f_u.team = 1;
            FU_all_1.Add(_f_u);
        }

        // Same split as LoadFightUnits but without capping each side at its roster size.
        // CreateFightUnits caps count_max separately, and no catapults or unit counts are added in
        // test mode.
        unit_all_scale = FU_all_0.Count + FU_all_1.Count;
        float _f = (float) fight_scale / unit_all_scale;
        unit_0_scale = (int)(FU_all_0.Count * _f);
        unit_1_scale = fight_scale - unit_0_scale;
        if (unit_0_scale < fight_scale / 5) {
            unit_0_scale = fight_scale / 5;
            unit_1_scale = fight_scale - unit_0_scale;
        }
        if (unit_1_scale < fight_scale / 5) {
            unit_1_scale = fight_scale / 5;
            unit_0_scale = fight_scale - unit_1_scale;
        }
        CreateFightUnits();
    }
    //--------------------------------------------------------------------------------------//
    // созадния юнитов которые будут учавствовать на поле боя
    private void CreateFightUnits() {
        // count_max is the smaller of the roster size and the team's share.
        if (FU_all_0.Count > unit_0_scale)
            fight_sit[0].count_max = unit_0_scale;
        else
            fight_sit[0].count_max = FU_all_0.Count;
        // Near-square layout. For example, count_max 40 gives scr_count 7, squad_width ceil(40 /
        // 7) = 6 with the field at 1, and squad_height 40 / 6 = 6 by integer division.
        fight_sit[0].scr_count = (int)Mathf.Ceil(Mathf.Sqrt(fight_sit[0].count_max));
        fight_sit[0].squad_width = (int)Mathf.Ceil(fight_sit[0].count_max / (fight_sit[0].scr_count / squad_width));
        fight_sit[0].squad_height = fight_sit[0].count_max / fight_sit[0].squad_width;
        if (FU_all_1.Count > unit_1_scale)
            fight_sit[1].count_max = unit_1_scale;
        else
            fight_sit[1].count_max = FU_all_1.Count;
        fight_sit[1].scr_count = (int)Mathf.Ceil(Mathf.Sqrt(fight_sit[1].count_max));
        fight_sit[1].squad_width = (int)Mathf.Ceil(fight_sit[1].count_max / (fight_sit[1].scr_count / squad_width));
        fight_sit[1].squad_height = fight_sit[1].count_max / fight_sit[1].squad_width;
        
        // Only the first unit_0_scale and unit_1_scale entries are queued, team 0 before team 1.
        // The rest of each roster stays only in FU_all_0 and FU_all_1.
        for (int i = 0; i < FU_all_0.Count; i++) {
            if (i < unit_0_scale)
                FU.Add(FU_all_0[i]);
        }
        for (int i = 0; i < FU_all_1.Count; i++) {
            if (i < unit_1_scale)
                FU.Add(FU_all_1[i]);
        }

        // Siege towers, rams and ships are reset as soon as the soldiers are queued, before
        // catapults are added.
        CreateSiegeWeapons();
    }
    //--------------------------------------------------------------------------------------//
    // созадние катапульт
    private void AddCatapults(Transform _point_0, Transform _point_1) {
        // One catapult per ten soldiers of a team's share, for example 45 gives 4. With fight info
        // this is further capped by the team's siege weapon list.
        int _count_0 = unit_0_scale / 10;
        int _count_1 = unit_1_scale / 10;
        if (script_fi) {
            if (script_fi.siege_weapon_0.Count < _count_0)                
                _count_0 = script_fi.siege_weapon_0.Count;
            if (script_fi.siege_weapon_1.Count < _count_1)
                _count_1 = script_fi.siege_weapon_1.Count;
        }
        // The catapult setting only removes team 0's catapults.
        if (!catapults_active)
            _count_0 = 0;

        // No catapults in near battles. In castle mode only the side that is not tactic_team gets
        // them.
        if (!near_battle && (!castle || (castle && tactic_team != 0))) {
            for (int i = 0; i < _count_0; i++) {
                ClassFU _c_mt_u_s;
                _c_mt_u_s = new ClassFU();
                _c_mt_u_s.team = 0;
                _c_mt_u_s.catapult = true;
                // The first siege_weapon_player.Count team 0 catapults are marked as the player's.
                if (script_fi && i < script_fi.siege_weapon_player.Count)
                    _c_mt_u_s.player_unit = true;
                if (script_fi)
                    _c_mt_u_s.catapult_index = script_fi.siege_weapon_0[i];
                else
                    _c_mt_u_s.catapult_index = 92;
                _c_mt_u_s.point = _point_0;
                FU.Add(_c_mt_u_s);
            }
        }

        if (!near_battle && (!castle || (castle && tactic_team != 1))) {
            for (int i = 0; i < _count_1; i++) {
                ClassFU _c_mt_u_s;
                _c_mt_u_s = new ClassFU();
                _c_mt_u_s.team = 1;
                _c_mt_u_s.catapult = true;
                if (script_fi)
                    _c_mt_u_s.catapult_index = script_fi.siege_weapon_1[i];
                else
                    _c_mt_u_s.catapult_index = 92;
                _c_mt_u_s.point = _point_1;
                FU.Add(_c_mt_u_s);
            }
        }
    }
    //--------------------------------------------------------------------------------------//
    // отобраджение загрузки ресурсов
    private void LoadRecources() {
        lr_timer++;
        if (lr_timer > lr_timer_max) {
            lr_timer = 0;
            if (FU.Count > 0) {
                if (lr_index < FU.Count) {
                    ClassFU _f_u = FU[lr_index];
                    // Catapult entries are skipped. For soldiers, each armor slot whose first
                    // value is non-zero indexes script_info.objects, and slot 6 is skipped unless
                    // horses are enabled.
                    if (!_f_u.catapult) {
                        int _a;
                        for (int i = 0; i < _f_u.unit.armor.Length; i++) {
                            _a = _f_u.unit.armor[i].value[0];
                            if (_a != 0 && (horses || (!horses && i != 6))) {
                                for (int j = 0; j < script_info.objects[_a].objects_name.Length; j++) {
                                    // Only empty object slots are loaded, so entries sharing a
                                    // unit type load each resource once.
                                    if (!script_info.objects[_a].objects[j])
                                        script_info.objects[_a].objects[j] = Resources.Load(script_info.objects[_a].objects_name[j], typeof(Transform)) as Transform;
                                }
                            }
                        }
                    }
                    lr_index++;
                    // Once the last queued entry is handled, loading ends and CreateFight starts
                    // spawning on the next frame.
                    if (lr_index >= FU.Count) {
                        load_recources = false;
                        lab_lr.enabled = false;
                    }
                }
            }
        }
    }
    //--------------------------------------------------------------------------------------//
    // следим за убитыми
    public void DeathUnit(ClassFU _unit) {
        // After the player's first death, further reports for a player unit are ignored entirely.
        if (_unit.player && player_loss)
            return;
        if (_unit.team == 0)
            unit_loss.unit_0.Add(_unit.global_unit);
        else if (_unit.team == 1)
            unit_loss.unit_1.Add(_unit.global_unit);
        // Non-player deaths lower the shared type count that CalculateLoss and CalculateUnits
        // read. The player's death is only recorded, not subtracted.
        if (_unit.player == false)
            _unit.global_unit.count--;
        else {
            player_loss = true;
        }
    }
    //--------------------------------------------------------------------------------------//
    // тренировка
    public void AddExperience(ClassFU _unit, int _exp) {
        // Only team 0 gains experience, and it goes to the shared type entry, so all soldiers of
        // that type add to one total.
        if (_unit.team == 0)
            _unit.global_unit.experience += _exp;
    }
    //--------------------------------------------------------------------------------------//
    // расчет потерь
    private void CalculateLoss() {
        //удаление полностью убиты отрядов
        if (script_fi) {
            for (int i = 0; i < script_fi.FU_0.Count; i++) {
                for (int j = 0; j < script_fi.FU_0[i].unit.Count; j++) {
                    // After each removal j becomes −1 and the loop increment brings it back to 0,
                    // so the scan restarts and no entry is skipped.
                    if (script_fi.FU_0[i].unit[j].count <= 0) {
                        script_fi.FU_0[i].unit.RemoveAt(j);
                        j = -1;
                    }
                }
            }
            for (int i = 0; i < script_fi.FU_1.Count; i++) {
                for (int j = 0; j < script_fi.FU_1[i].unit.Count; j++) {
                    if (script_fi.FU_1[i].unit[j].count <= 0) {
                        script_fi.FU_1[i].unit.RemoveAt(j);
                        j = -1;
                    }
                }
            }

            // Totals are recomputed after removals. The start counts are kept because they are
            // already non-zero.
            CalculateUnits();
        }
    }
    //--------------------------------------------------------------------------------------//
    // расчет количество юнитов
    private void CalculateUnits() {
        //отряды игрока        
        unit_count_0 = 0;
        // Reads script_fi with no null check. Callers only reach it when script_fi is set.
        for (int i = 0; i < script_fi.FU_0.Count; i++) {
            script_fi.FU_0[i].ColculateSolders();
            for (int j = 0; j < script_fi.FU_0[i].unit.Count; j++) {
                unit_count_0 += script_fi.FU_0[i].unit[j].count;
            }
        }
        //отряды соперника      
        unit_count_1 = 0;
        for (int i = 0; i < script_fi.FU_1.Count; i++) {
            script_fi.FU_1[i].ColculateSolders();
            for (int j = 0; j < script_fi.FU_1[i].unit.Count; j++) {
                unit_count_1 += script_fi.FU_1[i].unit[j].count;
            }
        }
        // Start counts are captured on the first call. A team that starts at 0 is captured again
        // on a later call.
        if (unit_start_count_0 == 0)
            unit_start_count_0 = unit_count_0;
        if (unit_start_count_1 == 0)
            unit_start_count_1 = unit_count_1;
    }
    //--------------------------------------------------------------------------------------//
    // обновление отрадов(новое сражение)
    void UpdateSolders() {
        // The 5-second warm-up keeps the victory check from firing before units have spawned.
        if (update_coldiers_timer < 5f)
            update_coldiers_timer += Time.deltaTime;
        else if (script_game.units.Count > 0 && FU.Count <= 0 && !restart && !script_game.restart) {
            if (script_game.team_units[0]._transform.Count <= 0 || script_game.team_units[1]._transform.Count <= 0) {
                // If both teams are empty, the first branch wins and the player is marked as not
                // the winner.
                if (script_game.team_units[0]._transform.Count <= 0)
                    winner = false;
                else if (script_game.team_units[1]._transform.Count <= 0)
                    winner = true;
                // Losses are applied to script_fi before the win window opens 10 seconds later.
                // Setting restart blocks repeats, and the timer reset makes the next battle wait
                // again.
                CalculateLoss();
                if (script_game.script_player.squad_menu.GetComponent<sc_squad_controll>())
                    script_game.script_player.squad_menu.GetComponent<sc_squad_controll>().Activate(false);
                MansCheer();
                Invoke("OpenEndFightWin", 10);
                restart = true;
                update_coldiers_timer = 0f;
            }
        }
    }
    //--------------------------------------------------------------------------------------//
    // открытие победного окна
    void OpenEndFightWin() {
        script_windows.ActivateWindow(true, 26, 0, false, true, false);
    }
    //--------------------------------------------------------------------------------------//
    // окончание сражния по времени
    public void EndFight() {
        // Same guards as the victory check. A timed-out battle always counts as not won, and the
        // window opens at once without cheering.
        if (script_game.units.Count > 0 && FU.Count <= 0 && !restart && !script_game.restart) {
            winner = false;
            CalculateLoss();
            script_windows.ActivateWindow(true, 26, 0, false, true, false);
            restart = true;
        }
    }
    //--------------------------------------------------------------------------------------//
    // обновление боя
    public void Restart() {
        // Only placement state and the rosters are reset. FU, unit_loss, set_team, fight_timer and
        // lr_index keep their values, and no new units are queued here.
        input_canvas_ob.gameObject.SetActive(false);
        script_game.Restart();
        FU_all_0.Clear();
        FU_all_1.Clear();
        fight_sit[0].count = 0;
        fight_sit[1].count = 0;
        fight_sit[0].pos = Vector2.zero;
        fight_sit[1].pos = Vector2.zero;
        fight_sit[0].create = false;
        fight_sit[1].create = false;
        archer_num = 0;
        sworder_num = 0;
        attack_num = 0;
        restart = false;
    }
    //--------------------------------------------------------------------------------------//
    // сохранение информации после боя
    public void SaveUnits() {
        // The game is saved before the fight info is changed and the rosters are stored.
        script_game.Save();
        script_fi.booty.active = false;
        //проверка добычи
        if (unit_start_count_1 == unit_loss.unit_1.Count)
            script_fi.booty.active = true;

        //потери на точках
        for (int i = 0; i < script_fi.FU_0.Count; i++) {
            // For each wiped-out squad, the index of a random squad from the other side is stored
            // under start_loss plus the squad index.
            ClassGlobalMapUnit squad = script_fi.FU_0[i];
            if (squad.unit.Count <= 0)
                PlayerPrefs.SetInt("start_loss" + squad.index, script_fi.FU_1[Random.Range(0, script_fi.FU_1.Count)].index);
        }
        for (int i = 0; i < script_fi.FU_1.Count; i++) {
            ClassGlobalMapUnit squad = script_fi.FU_1[i];
            if (squad.unit.Count <= 0)
                PlayerPrefs.SetInt("start_loss" + squad.index, script_fi.FU_0[Random.Range(0, script_fi.FU_0.Count)].index);
        }

        // Both rosters, with dead types already removed by CalculateLoss, are handed to
        // script_info.
        script_info.SaveUnits(script_fi.FU_0);
        script_info.SaveUnits(script_fi.FU_1);
    }
    //--------------------------------------------------------------------------------------//
    //удаление игрока
    void Damage0() {
        for (int i = 0; i < 10; i++) {
            if (script_game.team_units[0]._transform.Count > 1) {
                // Random.Range with ints excludes the upper bound, and starting at 1 means index 0
                // of team 0 is never hit, so a team of one is left alone.
                script_game.team_units[0]._transform[Random.Range(1, script_game.team_units[0]._transform.Count)].GetComponent<sc_man_new>().Damage(10000, Vector3.zero, 1, null, 0);
            }
        }
    }
    //--------------------------------------------------------------------------------------/
    //удаление соперника
    void Damage1() {
        // Each pass hits a random enemy for 100000 damage, and the same unit can be picked more
        // than once.
        for (int i = 0; i < script_game.team_units[1]._transform.Count; i++) {
            if (script_game.team_units[1]._transform.Count > 0) {
                script_game.team_units[1]._transform[Random.Range(0, script_game.team_units[1]._transform.Count)].GetComponent<sc_man_new>().Damage(100000, Vector3.zero, 1, null, 0);
            }
        }
    }
    //--------------------------------------------------------------------------------------//
    //чтение стен для обороны
    public void LoadCastleOpt() {
        // Expects a defence_points child holding point_archer, point_sworder and point_attack
        // groups.
        Transform _point = transform.Find("defence_points").Find("point_archer");
        Transform _swordsman = transform.Find("defence_points").Find("point_sworder");
        Transform _atack = transform.Find("defence_points").Find("point_attack");

        // Lists are cleared so repeated calls do not duplicate points.
        points_archer.Clear();
        points_sworder.Clear();
        points_attack.Clear();
        //стрелки
        for (int i = 0; i < _point.childCount; i++)
            points_archer.Add(_point.GetChild(i).position);
        //мечники
        for (int i = 0; i < _swordsman.childCount; i++) {
            RaycastHit _hit;
            Vector3 _pos = _swordsman.GetChild(i).position;
            // Sword and waiting points are dropped onto the ground below them within 10 units. On
            // a miss the marker position is kept, while archer points are never snapped.
            if (Physics.Raycast(_pos, Vector3.down, out _hit, 10)) {
                _pos = _hit.point;
            }
            points_sworder.Add(_pos);
        }
        //точки ожидания
        for (int i = 0; i < _atack.childCount; i++) {
            RaycastHit _hit;
            Vector3 _pos = _atack.GetChild(i).position;
            if (Physics.Raycast(_pos, Vector3.down, out _hit, 10)) {
                _pos = _hit.point;
            }
            points_attack.Add(_pos);
        }
    }
    //--------------------------------------------------------------------------------------//
    // создание осадных орудий
    private void CreateSiegeWeapons() {
        // Without siege towers nothing is touched, including the attack point lists.
        if (siege_tower == null || siege_tower.Length == 0)
            return;
        archer_point[0]._transform.Clear();
        archer_point[1]._transform.Clear();
        sworder_point[0]._transform.Clear();
        sworder_point[1]._transform.Clear();
        // Every tower and ship belongs to the team opposite tactic_team.
        int _t = Mathf.Abs(tactic_team - 1);
        //настройка орудий
        for (int i = 0; i < siege_tower.Length; i++) {
            if (siege_tower[i])
                siege_tower[i].team = _t;
        }
        for (int i = 0; i < siege_ship.Length; i++) {
            if (siege_ship[i])
                siege_ship[i].team = _t;
        }
        //объявление
        if (script_fi) {
            //тараны
            if (rams_active || tactic_team == 0) {
                if (script_fi.team_set[_t].siege_ram2 > 0) {
                    siege_tower[3].GetComponent<sc_wall_crusher2>().Restart();
                    script_fi.team_set[_t].siege_ram2--;
                }
                else if (script_fi.team_set[_t].siege_ram > 0) {
                    siege_tower[0].GetComponent<sc_wall_crusher2>().Restart();
                    script_fi.team_set[_t].siege_ram--;
                }
            }
            //башни
            if (siege_tower[1]) {
                if (towers_active || tactic_team == 0) {
                    if (script_fi.team_set[_t].siege_tower > 0) {
                        siege_tower[1].GetComponent<sc_siege_tower>().Restart();
                        script_fi.team_set[_t].siege_tower -= 1;
                    }
                }
            }
            if (siege_tower[2]) {
                if (towers_active || tactic_team == 0) {
                    if (script_fi.team_set[_t].siege_tower > 0) {
                        siege_tower[2].GetComponent<sc_siege_tower>().Restart();
                        script_fi.team_set[_t].siege_tower -= 1;
                    }
                }
            }
            // Ships are reset whenever the array is non-empty, without any charge or setting
            // check.
            if (siege_ship.Length > 0) {
                siege_ship[0].GetComponent<sc_siege_tower>().Restart();
                siege_ship[1].GetComponent<sc_siege_tower>().Restart();
            }
        } else {
            // Without fight info, the slot 3 ram is always reset and the towers follow only the
            // tower setting.
            siege_tower[3].GetComponent<sc_wall_crusher2>().Restart();
            if (siege_tower[1] && towers_active)
                siege_tower[1].GetComponent<sc_siege_tower>().Restart();
            if (siege_tower[2] && towers_active)
                siege_tower[2].GetComponent<sc_siege_tower>().Restart();
            if (siege_ship.Length > 0) {
                siege_ship[0].GetComponent<sc_siege_tower>().Restart();
                siege_ship[1].GetComponent<sc_siege_tower>().Restart();
            }
        }
    }
    //--------------------------------------------------------------------------------------//
    //радость
    void MansCheer() {
        // Only one team cheers: team 0 when it has units left, otherwise team 1. Each man starts
        // at a random delay of up to 5 seconds.
        if (script_game.team_units[0]._transform.Count > 0) {
            for (int i = 0; i < script_game.team_units[0]._transform.Count; i++) {
                // Null entries in the team list are skipped.
                if (script_game.team_units[0]._transform[i])
                    script_game.team_units[0]._transform[i].GetComponent<sc_man_new>().Invoke("Cheer", Random.Range(0, 5f));
            }
        } else if (script_game.team_units[1]._transform.Count > 0) {
            for (int i = 0; i < script_game.team_units[1]._transform.Count; i++) {
                if (script_game.team_units[1]._transform[i])
                    script_game.team_units[1]._transform[i].GetComponent<sc_man_new>().Invoke("Cheer", Random.Range(0, 5f));
            }
        }
    }
    void OnGUI () {
        
    }
}

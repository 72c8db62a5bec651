/*
 * Drives a map view through an orthographic camera. The player pans it by touch or mouse drag,
 * zooms by holding two buttons, and taps the map to set a move target for the player while the
 * target button is held. LateUpdate records the first touch's delta, and the next Update reads it
 * through GetRotation, so panning uses the previous frame's touch movement. Activate centres the
 * camera on the player and refreshes the target icon and clan labels. OnGUI draws name and count
 * labels over nearby units.
 */
using UnityEngine;

public class gwn_map : MonoBehaviour {
    [SerializeField]
    private gui_label[] lab_clan_name;

    [SerializeField]
    private gui_button2 button_ok;

    [SerializeField]
    private gui_button2 button_zoom_plus;

    [SerializeField]
    private gui_button2 button_zoom_minus;

    [SerializeField]
    private gui_button_active button_target;

    [SerializeField]
    private Camera _camera;

    [SerializeField]
    private GUIStyle gui_style;

    [SerializeField]
    private Transform icon_target;

    [SerializeField]
    private global_windows script_windows;

    [SerializeField]
    private sc_language language;

    [SerializeField]
    private sc_global_player script_player;

    [SerializeField]
    private sc_global_game script_game;

    [SerializeField]
    private sc_icon_player script_icon_player;

    /// <summary>
    /// For camera x, the .x component is the upper limit and the .y component the lower one. They
    /// are applied in that order each frame, so the lower limit wins if the two cross.
    /// </summary>
    [SerializeField]
    private Vector2 size_x_max = new Vector2(220f, 430f);

    [SerializeField]
    private Vector2 size_y_max = new Vector2(220f, 430f);

    /// <summary>
    /// distance.x is the smallest allowed orthographic size and also the reference for pan speed.
    /// distance.y is the largest allowed size.
    /// </summary>
    [SerializeField]
    private Vector2 distance = new Vector2(20f, 100f);

    private Vector2 view;

    private Vector3 rotation;

    /// <summary>
    /// While true, panning reads the touch delta; otherwise it reads a mouse drag. Start sets it to
    /// true.
    /// </summary>
    private bool mobile = true;

    private bool target;

    private void Start() {
        mobile = true;
    }

    private void Update() {
        view = GetRotation();
        if (button_ok.down_pressed) {
            button_target.pressed = false;
            script_windows.ActivateWindow(false, 0, 0, b_1: true);
        }

        // Zoom changes by 100 size units per second while a button is held. The limit is checked
        // before the step, so the size can pass a limit by up to one frame's step.
        if (button_zoom_plus.pressed && _camera.orthographicSize > distance.x) {
            _camera.orthographicSize -= Time.deltaTime * 100f;
        }
        else if (button_zoom_minus.pressed && _camera.orthographicSize < distance.y) {
            _camera.orthographicSize += Time.deltaTime * 100f;
        }

        // Panning and clamping run only while none of the zoom or target buttons is held.
        if (!button_zoom_plus.pressed && !button_zoom_minus.pressed && !button_target.pressed) {
            if (mobile) {
                if (view.magnitude > 0f) {
                    // Pan speed scales with zoom. At orthographicSize 40 and distance.x 20, a view
                    // of (1, 0.5) moves the camera by (-2, 0, -1).
                    _camera.transform.position += new Vector3(-view.x * (_camera.orthographicSize / distance.x), 0f, -view.y * (_camera.orthographicSize / distance.x));
                }
            }
            else if (Input.GetKey(KeyCode.Mouse0)) {
                _camera.transform.position += new Vector3(Input.GetAxis("Mouse Y") * (_camera.orthographicSize / distance.x), 0f, -Input.GetAxis("Mouse X") * (_camera.orthographicSize / distance.x));
            }

            if (_camera.transform.position.x > size_x_max.x) {
                _camera.transform.position = new Vector3(size_x_max.x, _camera.transform.position.y, _camera.transform.position.z);
            }

            if (_camera.transform.position.x < size_x_max.y) {
                _camera.transform.position = new Vector3(size_x_max.y, _camera.transform.position.y, _camera.transform.position.z);
            }

            if (_camera.transform.position.z > size_y_max.x) {
                _camera.transform.position = new Vector3(_camera.transform.position.x, _camera.transform.position.y, size_y_max.x);
            }

            if (_camera.transform.position.z < size_y_max.y) {
                _camera.transform.position = new Vector3(_camera.transform.position.x, _camera.transform.position.y, size_y_max.y);
            }
        }
        else if (!button_zoom_plus.pressed && !button_zoom_minus.pressed && !button_ok.pressed && button_target.pressed) {
            if (Input.GetKeyDown(KeyCode.Mouse0) || Touch().magnitude > 0f) {
                Vector3 point = Vector3.zero;
                // A mouse click takes precedence over a touch when both occur in the same frame.
                if (Input.GetKeyDown(KeyCode.Mouse0)) {
                    point = Input.mousePosition;
                }
                else if (Touch().magnitude > 0f) {
                    point = Touch();
                }

                // Taps are accepted only on the left 90% of the screen width. On a 1000-pixel-wide
                // screen, that means x below 900.
                if (point.x < Screen.width * 0.9f) {
                    Ray ray = _camera.ScreenPointToRay(point);
                    // Casts up to 5000 units against the layer mask lm_global_unit. Only a hit
                    // sets the target and starts the move.
                    if (Physics.Raycast(ray, out RaycastHit hitInfo, 5000f, script_game.lm_global_unit)) {
                        // The target position is written before ActivateTarget, because that
                        // method reads it.
                        script_player.target.position = hitInfo.point;
                        ActivateTarget();
                        script_player.script_move.Go(hitInfo.point, null);
                    }
                }
            }
        }
    }

    private void LateUpdate() {
        rotation = Vector3.zero;
        Touch[] touches = Input.touches;
        foreach (Touch touch in touches) {
            // Only the first touch is used. With no touches, rotation stays zero and the view does
            // not pan.
            rotation = touch.deltaPosition;
            break;
        }
    }

    /// <summary>
    /// Scales the touch delta to the screen size and clamps each axis to [-2, 2]. On an
    /// 800-pixel-wide screen, an x delta of 3 gives 3*400/800 = 1.5, while a delta of 10 gives 5
    /// and is clamped to 2. The y axis uses 100 instead of 400, so vertical drags pan more slowly.
    /// </summary>
    private Vector2 GetRotation() {
        Vector2 touch_delta = rotation;
        touch_delta.x = touch_delta.x * 400f / Screen.width;
        touch_delta.y = touch_delta.y * 100f / Screen.height;
        touch_delta.x = Mathf.Clamp(touch_delta.x, -2f, 2f);
        touch_delta.y = Mathf.Clamp(touch_delta.y, -2f, 2f);
        return touch_delta;
    }

    /// <summary>
    /// Returns the last touch that began this frame, with y measured from the bottom as the mouse's,
    /// or zero when none began. Callers treat zero magnitude as no tap.
    /// </summary>
    private Vector3 Touch() {
        Vector3 result = Vector3.zero;
        Touch[] touches = Input.touches;
        foreach (Touch touch in touches) {
            Vector2 position = touch.position;
            if (touch.phase == TouchPhase.Began) {
                result = position;
            }
        }

        return result;
    }

    /// <summary>
    /// Moves the icon to the player's target and shows it only when the target is more than 50
    /// units from script_unit, so a target near that unit is hidden.
    /// </summary>
    private void ActivateTarget() {
        icon_target.position = script_player.target.position;
        float target_distance = Vector3.Distance(script_game.script_unit.transform.position, script_player.target.position);
        if (target_distance > 50f) {
            icon_target.gameObject.SetActive(true);
        }
        else {
            icon_target.gameObject.SetActive(false);
        }
    }

    private void LoadClans() {
        for (int i = 0; i < lab_clan_name.Length; i++) {
            // Label i shows clan all_clans[i], so all_clans needs at least as many entries as
            // there are labels. The color is set both on the label and on its style's text color.
            lab_clan_name[i].text = language.clan_name.language[language.language].text[script_game.script_info.clan[script_game.script_info.all_clans[i]].index];
            lab_clan_name[i].color = script_game.script_info.clan[script_game.script_info.all_clans[i]].color;
            lab_clan_name[i].gui_style.normal.textColor = script_game.script_info.clan[script_game.script_info.all_clans[i]].color;
        }
    }

    public void Activate() {
        // Keeps the camera's height and moves only x and z to sit over the player.
        _camera.transform.position = new Vector3(script_player.player.position.x, _camera.transform.position.y, script_player.player.position.z);
        view = Vector3.zero;
        script_icon_player.target = script_game.script_unit.transform;
        ActivateTarget();
        LoadClans();
    }

    private void OnGUI() {
        for (int i = 0; i < script_game.unit.Count; i++) {
            sc_global_unit map_unit = script_game.unit[i].GetComponent<sc_global_unit>();
            float camera_distance = Vector3.Distance(new Vector3(map_unit.transform.position.x, 0f, map_unit.transform.position.z), new Vector3(_camera.transform.position.x, 0f, _camera.transform.position.z));
            // Labels only units whose type is non-zero and whose attack flag is set. Each must
            // also lie within twice the orthographic size of the camera, measured on x and z with
            // height ignored.
            if (map_unit.global_unit.type != 0 && map_unit.global_unit.attack && camera_distance < _camera.orthographicSize * 2f) {
                Vector3 unit_position = script_game.unit[i].position;
                GUI.depth = 50;
                Vector3 screen_point = _camera.WorldToScreenPoint(unit_position + new Vector3(0f, 3 + map_unit.global_unit.scale / 2, 0f));
                // A positive z in camera space means the point is in front of the camera, so
                // labels for points behind it are skipped.
                if (_camera.transform.InverseTransformPoint(unit_position + new Vector3(0f, 3 + map_unit.global_unit.scale / 2, 0f)).z > 0f) {
                    // Rebuilding the color from r, g and b gives the label full alpha whatever the
                    // unit color's alpha is.
                    script_game.DrawText(screen_point, map_unit.global_unit.name_text + "-" + map_unit.global_unit.unit_count, 0, new Color(map_unit.color.r, map_unit.color.g, map_unit.color.b));
                }
            }
        }
    }
}

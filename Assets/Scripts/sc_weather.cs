/*
 * Runs a day-night and weather cycle on a skybox material that mixes two texture slots. Update
 * advances a game clock by one minute each time the time_speed-scaled seconds add up to one. Every
 * new hour, TimeLimits picks the period, queues its sky through SetSkyBox and may roll for rain.
 * SetSkyBox fills the hidden slot and flips blend_max, and Update eases blend and the light
 * strength toward their targets at one shared rate. While it rains, Update forces the cloud sky
 * outside night, fades the rain audio in and out, and plays random thunder with skybox colour
 * flashes.
 */
using UnityEngine;

[System.Serializable]
public class sc_weather : MonoBehaviour {

	public Material sky_box; //Скайбокс

	/// <summary>
	/// Skybox tint captured in Start; flashes return to it, and a thunder ends only once the tint
	/// equals it exactly.
	/// </summary>
	[HideInInspector]
	public Color color_defuze;
	public Color[] color_thunder; //Цвет вспышки

	public Light light_0;
	public Light light_1;

	public GUIStyle gui_style_0;

	public AudioSource audio_source;
	public AudioSource audio_source_thunder;
	public AudioClip sound_rain;
	public AudioClip[] sound_thunder;

	[HideInInspector]
	public _Time _time;

	public ClassSkyBox sky_box_day;
	public ClassSkyBox sky_box_night;
	public ClassSkyBox sky_box_evening;
	public ClassSkyBox sky_box_clouds;

	/// <summary>
	/// Clock as (hour, minute); hours run 1 to 24 and minutes 0 to 59.
	/// </summary>
	public Vector2 time;
	/// <summary>
	/// About one game minute per real second per unit; it also scales the blend rate and the rain
	/// durations.
	/// </summary>
	public float time_speed;
	
	[HideInInspector]
	public int index;
	[HideInInspector]
	public float blend = 0;
	[HideInInspector]
	public float blend_max = 1;
	[HideInInspector]
	public float blend_speed = 0.1f;
	[HideInInspector]
	public float light_strength;
	[HideInInspector]
	public float light_str_max;
	/// <summary>
	/// Percent chance per hourly roll; 50 lets i from 0 to 49 start rain.
	/// </summary>
	public int rain_probability = 50;
	public float light_str_day = 0.3f;
	public float light_str_night;
	public float light_str_morning = 0.2f;
	public float light_str_evening = 0.2f;
	public float light_str_clouds = 0.2f;

	bool rain;	//Разрешить дождь
	bool thunder;	//Разрешить вспышки
	bool thunder_light;
	bool re_time;	//Перезаписать время
	float timer;
	
	//Rain
	float rain_timer,rain_timer_max = 2;	//Таймер вспышек
	float rain_wait_timer;
	/// <summary>
	/// Seconds from the rain roll until fade-out; TimeLimits redraws it each time rain starts.
	/// </summary>
	float rain_wtm = 5;	//Продолжительность дождя

	//Thunder Light
	int tl_speed = 100;	//Скорость смены цвета
	float tls_random = 0.3f;
	float tls_defuze = 0.3f;
	Color thunder_color_random;

	Transform rain_ob;
	Transform camera_ob;

	public virtual void Start () {

		// Needs a scene object named Camera; the Rain child is optional and each later use checks
		// rain_ob first.
		camera_ob = GameObject.Find ("Camera").transform;
		if (transform.Find ("Rain")) rain_ob = transform.Find ("Rain").transform;

		RenderSettings.skybox = sky_box;
		RenderSettings.fogStartDistance = 0.1f;

		color_defuze = RenderSettings.skybox.color;

		// At this rate a full 0-to-1 blend takes 100/time_speed seconds, which is 100 game
		// minutes; light strength moves at the same rate.
		blend_speed = time_speed / 100;

		// Slot 2 gets a sky before any blend; SetTime then overwrites slot 1 and index to match
		// the starting hour.
		SetSkyBox1 (sky_box_day);
		SetSkyBox2 (sky_box_evening);

		light_str_max = light_str_day;

		SetTime (time);
	}

	public virtual void Update () {

		//Time
		timer += Time.deltaTime * time_speed;
		// Overshoot past 1 is dropped on reset, so at most one minute advances per frame.
		if (timer >= 1) { NextTime(); timer = 0; }

		//Skybox Blend
		sky_box.SetFloat ("_Blend", blend);
		// Stepping past the target and then clamping is what lands blend exactly on 0 or 1, which
		// SetSkyBox requires.
		if (blend > blend_max) blend -= Time.deltaTime * blend_speed;
		else if (blend < blend_max) blend += Time.deltaTime * blend_speed;
		blend = Mathf.Clamp (blend, 0, 1);

		//Light 0 Strength
		if (light_strength > light_str_max) light_strength -= Time.deltaTime * blend_speed;
		else if (light_strength < light_str_max) light_strength += Time.deltaTime * blend_speed;
		light_strength = Mathf.Clamp (light_strength, 0, 1);

		//Led Light
		light_0.intensity = light_strength;
		light_1.intensity = light_strength / 2;

		//Rain
		if (rain) {

			// Keeps the rain object 10 units above the camera.
			if (rain_ob) rain_ob.position = camera_ob.position + new Vector3 (0, 10, 0);

			rain_wait_timer += Time.deltaTime;

			//SkyBox Cloud
			if (_time != _Time.night && index != sky_box_clouds._index) {
				light_str_max = light_str_clouds;
				SetSkyBox(sky_box_clouds);
			}

			// 60/time_speed seconds is about one game hour, so rain only shows and thunder only
			// starts an hour after the roll.
			if (rain_wait_timer > 60 / time_speed) {

				//Rain Activ
				if (rain_ob && rain_ob.gameObject.active ==  false) rain_ob.gameObject.SetActive(true);

				// Volume climbs 0.1 per second, so full volume takes about 10 seconds.
				if (audio_source.volume < 1 && rain_wait_timer < rain_wtm) audio_source.volume += Time.deltaTime * 0.1f;

				rain_timer += Time.deltaTime;

				if (rain_timer > rain_timer_max) {

					rain_timer = 0;
					// Integer overload: the next gap is 0 to 4 whole seconds.
					rain_timer_max = Random.Range(0,5);

					int g_0 = Random.Range(0,100);

					if (g_0 < 50 && thunder == false) {

						thunder = true;

						// Only clips at indices 0, 3 and 5 also flash, with a peak light 0.1 to
						// 0.5 above the current strength and a speed of 30 to 299.
						int i = Random.Range(0,sound_thunder.Length);

						//Color
						if (i == 0 || i == 3 || i == 5) {
							thunder_color_random = color_thunder[Random.Range(0,color_thunder.Length)];

							tls_random = light_strength + Random.Range(0.1f,0.5f);
							tls_defuze = light_strength;
							tl_speed = Random.Range(30,300);
							thunder_light = true;
						}

						audio_source_thunder.clip = sound_thunder[i];
						audio_source_thunder.Play();
					}
				}

				//Thunder Activ
				if (thunder) {
					
					//End
					if (audio_source_thunder.isPlaying == false && RenderSettings.skybox.color == color_defuze) {
						thunder = false;
						thunder_light = false;
					}

					//Light
					if (thunder_light) {

						// Color.Lerp clamps t, so with tl_speed 100 and a 0.02 s frame t is 2 and
						// the tint reaches its target in one frame; this makes the exact
						// comparisons below reachable.
						RenderSettings.skybox.SetColor("_Color",Color.Lerp(RenderSettings.skybox.color,thunder_color_random,Time.deltaTime * tl_speed));

						//Color
						if (RenderSettings.skybox.color == thunder_color_random)
						{
							// At the flash peak, head back to the default tint and light; on
							// reaching default a new flash colour is drawn, so the sky flickers
							// until the clip stops.
							thunder_color_random = color_defuze;
							tls_random = tls_defuze;
						}
						else if (RenderSettings.skybox.color == color_defuze) thunder_color_random = color_thunder[Random.Range(0,color_thunder.Length)];
						
						//Strenght
						light_strength = Mathf.Lerp(light_strength,tls_random,Time.deltaTime * tl_speed * 10);
					}
				}
			}

			//StopRain
			if (rain_wait_timer > rain_wtm && thunder == false) {

				//Stop Rain
				audio_source.volume -= Time.deltaTime * 0.1f;

				// Fade-out runs at 0.1 per second; only at zero does rain end and the timer reset.
				if (audio_source.volume <= 0) {

					rain = false;

					//Rain Not Activ
					if (rain_ob) rain_ob.gameObject.SetActive(false);

					audio_source.volume = 0;

					rain_wait_timer = 0;

					re_time = true;
				}

			}
		}

	}

	/// <summary>
	/// Minutes print without zero padding, so 9:05 shows as 9:5.
	/// </summary>
	public virtual void OnGUI () {
		//Day/Night
		DrawText (new Vector2 (Screen.width - 200, 50),"Время: " + time.x.ToString ("f0") + ":" + time.y.ToString ("f0"),gui_style_0);

		string name = null;
		if (_time == _Time.morning) name = "Утро";
		else if (_time == _Time.day) name = "День";
		else if (_time == _Time.evening) name = "Вечер";
		else if (_time == _Time.night) name = "Ночь";

		DrawText (new Vector2 (Screen.width - 200, 20),name,gui_style_0);
	}

	/// <summary>
	/// Draws the text in black, then in white 2 px right and down over it, leaving GUI.color white.
	/// </summary>
	public virtual void DrawText (Vector2 _position, string _text, GUIStyle _style) {
		GUI.color = Color.black;
		GUI.Label (new Rect(_position.x,_position.y,100,100),_text,_style);
		GUI.color = Color.white;
		GUI.Label (new Rect(_position.x + 2,_position.y + 2,100,100),_text,_style);
	}

	/// <summary>
	/// Writes all six faces into the slot-1 textures and records the sky's _index; SetSkyBox2 does
	/// the same for slot 2.
	/// </summary>
	public virtual void SetSkyBox1 (ClassSkyBox _sky_box) {
		RenderSettings.skybox.SetTexture ("_FrontTex1", _sky_box.tex_front);
		RenderSettings.skybox.SetTexture ("_BackTex1", _sky_box.tex_back);
		RenderSettings.skybox.SetTexture ("_LeftTex1", _sky_box.tex_left);
		RenderSettings.skybox.SetTexture ("_RightTex1", _sky_box.tex_right);
		RenderSettings.skybox.SetTexture ("_UpTex1", _sky_box.tex_up);
		RenderSettings.skybox.SetTexture ("_DownTex1", _sky_box.tex_down);
		
		index = _sky_box._index;
	}

	public virtual void SetSkyBox2 (ClassSkyBox _sky_box) {
		RenderSettings.skybox.SetTexture ("_FrontTex2", _sky_box.tex_front);
		RenderSettings.skybox.SetTexture ("_BackTex2", _sky_box.tex_back);
		RenderSettings.skybox.SetTexture ("_LeftTex2", _sky_box.tex_left);
		RenderSettings.skybox.SetTexture ("_RightTex2", _sky_box.tex_right);
		RenderSettings.skybox.SetTexture ("_UpTex2", _sky_box.tex_up);
		RenderSettings.skybox.SetTexture ("_DownTex2", _sky_box.tex_down);

		index = _sky_box._index;
	}

	/// <summary>
	/// Hours run 1 to 24: 24:59 becomes 25:00, runs TimeLimits, then wraps to 1:00.
	/// </summary>
	public virtual void NextTime () {

		time.y++;
		// After minute 59 the hour rolls over, so every hour has 60 minutes.
		if (time.y >= 60) {
			time.x++;
			time.y = 0;

			TimeLimits();
		}

		if (time.x > 24) {
			time.x = 1;
			time.y = 0;
		}
	}

	/// <summary>
	/// Runs once per game hour. Bands are morning 4-8, day 9-15, evening 16-20 and night 21-23;
	/// hours 24 and 1-3 change nothing. Non-night skies wait while it rains, and a change refused
	/// mid-blend waits for a later hour.
	/// </summary>
	public virtual void TimeLimits () {

		//Utro
		if (time.x >= 4 && time.x < 9) {
			if (_time != _Time.morning) _time = _Time.morning;

			if (index != sky_box_day._index && rain == false) {
				light_str_max = light_str_morning;
				SetSkyBox(sky_box_day);
			}
		}
		//Den
		else if (time.x >= 9 && time.x < 16) {
			if (_time != _Time.day)_time = _Time.day;

			// The morning already shows the day sky, so the day's light is checked too.
			if ((index != sky_box_day._index || light_str_max != light_str_day) && rain == false) {
				light_str_max = light_str_day;
				SetSkyBox(sky_box_day);
			}
		}
		//Vecher
		else if (time.x >= 16 && time.x < 21) {
			if (_time != _Time.evening)_time = _Time.evening;

			if (index != sky_box_evening._index && rain == false) {
				light_str_max = light_str_evening;
				SetSkyBox(sky_box_evening);
			}
		}
		//Noch
		else if (time.x >= 21 && time.x < 24) {
			if (_time != _Time.night)_time = _Time.night;

			if (index != sky_box_night._index){
				light_str_max = light_str_night;
				SetSkyBox(sky_box_night);
			}
		}

		// Rain is rolled only when no blend is running.
		if (blend == 0 || blend == 1) {
			if (rain == false) {

				int i = Random.Range(0,100);
				if (rain_probability > i) {

					audio_source.volume = 0;
					audio_source.clip = sound_rain;
					audio_source.Play();

					// That is 120 to 240 game minutes in seconds, counted from the roll.
					rain_wtm = Random.Range(120 / time_speed,240 / time_speed);

					rain = true;
				}
			}
		}
	}

	/// <summary>
	/// Fills the hidden slot and points blend_max at it: at blend 0 slot 2 is filled and blend
	/// heads to 1; at 1 slot 1 is filled and blend heads to 0. Calls made mid-blend do nothing.
	/// </summary>
	public virtual void SetSkyBox (ClassSkyBox _sky_box) {
		re_time = false;

		if (blend == 0 && index != _sky_box._index) {
			blend_max = 1;
			SetSkyBox2 (_sky_box);
		}
		else if (blend == 1 && index != _sky_box._index) {
			blend_max = 0;
			SetSkyBox1 (_sky_box);
		}
	}

	/// <summary>
	/// Jumps straight to the hour's sky and light with no crossfade, always through slot 1 at blend
	/// 0. An hour of 0 or above 24 matches no branch, so only time changes.
	/// </summary>
	public virtual void SetTime (Vector2 _time_) {
		time = _time_;

		//Morning
		if (time.x >= 4 && time.x < 9) {
			blend = 0;
			blend_max = 0;
			_time = _Time.morning;
			light_strength = light_str_morning;
			light_str_max = light_str_morning;
			SetSkyBox1(sky_box_day);
		}
		//Day
		else if (time.x >= 9 && time.x < 16) {
			blend = 0;
			blend_max = 0;
			_time = _Time.day;
			light_strength = light_str_day;
			light_str_max = light_str_day;
			SetSkyBox1(sky_box_day);
		}
		//Evening
		else if (time.x >= 16 && time.x < 21) {
			blend = 0;
			blend_max = 0;
			_time = _Time.evening;
			light_strength = light_str_evening;
			light_str_max = light_str_evening;
			SetSkyBox1(sky_box_evening);
		}
		//Night
		else if ((time.x >= 21 && time.x <= 24) || (time.x >= 1 && time.x < 4)) {
			blend = 0;
			blend_max = 0;
			_time = _Time.night;
			light_strength = light_str_night;
			light_str_max = light_str_night;
			SetSkyBox1(sky_box_night);
		}
	}
}

/// <summary>
/// Periods of the day, used for the on-screen label and the cloud check.
/// </summary>
public enum _Time {
	morning = 0,
	day = 1,
	evening = 2,
	night = 3,
}

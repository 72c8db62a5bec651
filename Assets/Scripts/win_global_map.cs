/*
 * Runs the global map view: zoom buttons change the orthographic camera size, and touch or mouse
 * drags pan the camera within a rectangle. LateUpdate stores the first touch's delta, which the
 * next Update scales through GetRotation, so touch panning uses the previous frame's input. Start
 * chooses touch or mouse input from the mobile value in PlayerPrefs, and Activate centers the
 * camera on the player.
 */
using UnityEngine;

public class win_global_map : MonoBehaviour
{
	private void Start()
	{
		if (PlayerPrefs.GetInt("mobile") == 1)
		{
			this.mobile = true;
		}
		else
		{
			this.mobile = false;
		}
	}

	private void Update()
	{
		this.view = this.GetRotation();
		for (int i = 0; i < this.label_icon.Length; i++)
		{
			this.label_icon[i].text = this.language.entrance.language[this.language.language].text[i + 1];
		}
		if (this.button_ok.down_pressed)
		{
			this.script_windows.ActivateWindow(false, 0, 0, false, true, false);
		}
		// While a zoom button is held the size changes by 1 per frame, with plus taking priority,
		// and stops at 20 or 200.
		if (this.button_zoom_plus.pressed && this.Camera.orthographicSize > 20f)
		{
			this.Camera.orthographicSize -= 1f;
		}
		else if (this.button_zoom_minus.pressed && this.Camera.orthographicSize < 200f)
		{
			this.Camera.orthographicSize += 1f;
		}
		// Panning is skipped while zooming. Its speed scales with size / 20, so at size 40 each
		// unit of input moves the camera 2 units; screen y moves world x and screen x moves world
		// −z.
		if (!this.button_zoom_plus.pressed && !this.button_zoom_minus.pressed)
		{
			if (this.mobile)
			{
				if (this.view.magnitude > 0f)
				{
					this.Camera.transform.position += new Vector3(this.view.y * (this.Camera.orthographicSize / 20f), 0f, -this.view.x * (this.Camera.orthographicSize / 20f));
				}
			}
			else if (Input.GetKey(KeyCode.Mouse0))
			{
				this.Camera.transform.position += new Vector3(Input.GetAxis("Mouse Y") * (this.Camera.orthographicSize / 20f), 0f, -Input.GetAxis("Mouse X") * (this.Camera.orthographicSize / 20f));
			}
			// Clamps the camera to ±size_max.x in x and ±size_max.y in z, which default to 220 and
			// 430.
			if (this.Camera.transform.position.x > this.size_max.x)
			{
				this.Camera.transform.position = new Vector3(this.size_max.x, this.Camera.transform.position.y, this.Camera.transform.position.z);
			}
			if (this.Camera.transform.position.x < -this.size_max.x)
			{
				this.Camera.transform.position = new Vector3(-this.size_max.x, this.Camera.transform.position.y, this.Camera.transform.position.z);
			}
			if (this.Camera.transform.position.z > this.size_max.y)
			{
				this.Camera.transform.position = new Vector3(this.Camera.transform.position.x, this.Camera.transform.position.y, this.size_max.y);
			}
			if (this.Camera.transform.position.z < -this.size_max.y)
			{
				this.Camera.transform.position = new Vector3(this.Camera.transform.position.x, this.Camera.transform.position.y, -this.size_max.y);
			}
		}
	}

	private void LateUpdate()
	{
		this.rotation = Vector3.zero;
		foreach (Touch touch in Input.touches)
		{
			this.rotation = touch.deltaPosition;
			break;
		}
	}

	private Vector2 GetRotation()
	{
		Vector2 result = this.rotation;
		// Scales the delta by screen size and clamps each axis to ±2: on an 800-wide screen a
		// 10-pixel drag gives 5, which is clamped to 2.
		result.x = result.x * 400f / Screen.width;
		result.y = result.y * 100f / Screen.height;
		result.x = Mathf.Clamp(result.x, -2f, 2f);
		result.y = Mathf.Clamp(result.y, -2f, 2f);
		return result;
	}

	public void Activate()
	{
		this.Camera.transform.position = new Vector3(this.script_player.player.position.x, this.Camera.transform.position.y, this.script_player.player.position.z);
		this.view = Vector3.zero;
	}

	[SerializeField]
	private gui_button2 button_ok;

	[SerializeField]
	private gui_button2 button_zoom_plus;

	[SerializeField]
	private gui_button2 button_zoom_minus;

	[SerializeField]
	private gui_label[] label_icon;

	[SerializeField]
	private Camera Camera;

	[SerializeField]
	private windows script_windows;

	[SerializeField]
	private sc_language language;

	[SerializeField]
	private sc_global_player script_player;

	[SerializeField]
	private Vector2 size_max = new Vector2(220f, 430f);

	private Vector2 view;

	private Vector3 rotation;

	private bool mobile;
}

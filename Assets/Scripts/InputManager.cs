/*
 * Collects each frame's player input into fields that other scripts can read. Update samples the
 * assigned Button0 controls. It also turns the drag stored in rotation into the static view
 * vector. LateUpdate then refreshes rotation, touch and touch_position, from touches on mobile or
 * from the mouse otherwise. Update runs before LateUpdate in a frame, so view always reflects the
 * drag gathered in the previous frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class InputManager : MonoBehaviour {
	public Transform    pause_menu;
	public bool			mobile;
	
	public static Vector2   movement;
	public static Vector2   view;

	public static Vector2 	touch_position;
	[HideInInspector]
	public bool		pause;
	[HideInInspector]
	public bool		resume;
	[HideInInspector]
	public bool		exit;
	[HideInInspector]
	public bool		fire;
	[HideInInspector]
	public bool		up;
	[HideInInspector]
	public bool		down;
	[HideInInspector]
	public bool		left;
	[HideInInspector]
	public bool		right;
	[HideInInspector]
	public bool		touch;
	
	public Button0     pauseButton;
	public Button0		resumeButton;
	public Button0		exitButton;
	public Button0		fireButton;
	
	public Button0		upButton;
	public Button0		downButton;
	public Button0		leftButton;
	public Button0		rightButton;

	
	private Vector3 rotation;
   
	void Start ()
	{
	}
   
	void Update ()
	{
		// Pause, resume and exit are read with IsDownPressed. Fire and the four directions below
		// are read with IsPressed.
		pause = pauseButton.IsDownPressed();
		resume = resumeButton.IsDownPressed();
		exit = exitButton.IsDownPressed();
		view = GetRotation();
		
		fire = fireButton.IsPressed();
		
		up = upButton.IsPressed();
		down = downButton.IsPressed();
		left = leftButton.IsPressed();
		right = rightButton.IsPressed();
	}

	Vector2 GetRotation()
	{
		// The z part of rotation is dropped. Dividing by the screen size makes the result
		// independent of resolution. For example, a 4 pixel horizontal drag on an 800 wide screen
		// gives 4*400/800 = 2, which is already the clamp limit.
		Vector2 view_rotation = rotation;

		view_rotation.x = view_rotation.x * 400f / Screen.width;
		view_rotation.y = view_rotation.y * 100f / Screen.height;

		view_rotation.x = Mathf.Clamp(view_rotation.x, -2f, 2f);
		view_rotation.y = Mathf.Clamp(view_rotation.y, -2f, 2f);
		return view_rotation;
	}

	void LateUpdate()
	{
		// Cleared every frame, so without a qualifying touch, and always on desktop, view is zero
		// on the next frame.
		rotation = Vector3.zero;
		
		if(mobile)
		{
			foreach (Touch screen_touch in Input.touches)
			{
				touch_position = screen_touch.position;
				
				if(screen_touch.phase == TouchPhase.Began)
				{
					// True only in the frame a touch begins. Each touch in the loop overwrites
					// touch and touch_position, so the last one processed wins.
					touch = true;
				}
				else
				{
					touch = false;
				}
				
				// Screen.width/5 is integer division. On an 800 wide screen only touches with 160
				// < x < 640 steer the view, and break keeps the first such touch.
				if(screen_touch.position.x > Screen.width/5)
				{
					if(screen_touch.position.x < Screen.width - Screen.width/5)
					{
						rotation = screen_touch.deltaPosition;
						break;
					}
				}
			} 
		}
		else
		{
			touch = Input.GetKeyDown(KeyCode.Mouse0);
			touch_position = Input.mousePosition;
		}
	}
}

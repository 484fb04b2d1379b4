/*
 * Maps named player actions to keys chosen in PlayerPrefs and answers key-state questions for
 * them. Initialize reads one key name per action into private fields, keyed by the public action
 * name strings. Every query then passes that name to Unity's Input. Each action has three queries:
 * pressed this frame, held, and released this frame. Mouse buttons use fixed indices 0, 1 and 2
 * and need no setup.
 */
using UnityEngine;

public static class input_manager
{
	/// <summary>
	/// These indices match Unity's numbering of 0 left, 1 right and 2 middle, and the mouse methods
	/// below use the same literals.
	/// </summary>
	private const int leftmouse = 0;
	private const int rightmouse = 1;
	private const int middlemouse = 2;
	/// <summary>
	/// Key names loaded by Initialize live here, and every query uses whatever is stored, so
	/// Initialize must run before input is read.
	/// </summary>
	private static string forward_keycode;
	private static string backward_keycode;
	private static string left_keycode;
	private static string right_keycode;
	private static string sprint_keycode;
	private static string crouch_keycode;
	private static string flashlight_keycode;
	private static string zoomin_keycode;
	private static string zoomout_keycode;
	private static string camhud_keycode;
	private static string menu_keycode;
	/// <summary>
	/// These are the PlayerPrefs keys that Initialize reads, so changing one changes which saved
	/// setting an action uses.
	/// </summary>
	public static string forward = "FORWARD";
	public static string backward = "BACKWARD";
	public static string left = "LEFT";
	public static string right = "RIGHT";
	public static string sprint = "SPRINT";
	public static string crouch = "CROUCH";
	public static string flashlight = "FLASHLIGHT";
	public static string zoomin = "ZOOMIN";
	public static string zoomout = "ZOOMOUT";
	public static string cameraoverlay = "CAMHUD";
	public static string menu = "MENU";
	/// <summary>
	/// Lists the 11 action keys in a fixed order; the entries are copied from the fields when the
	/// class initialises, so later changes to those fields do not reach this array.
	/// </summary>
	public static string[] PREFS = new string[11]
	{
		forward,
		backward,
		left,
		right,
		sprint,
		crouch,
		flashlight,
		zoomin,
		zoomout,
		cameraoverlay,
		menu
	};
	/// <summary>
	/// The fields are only refreshed here, so call this again after the saved bindings change.
	/// </summary>
	public static void Initialize()
	{
		forward_keycode = PlayerPrefs.GetString(forward);
		backward_keycode = PlayerPrefs.GetString(backward);
		left_keycode = PlayerPrefs.GetString(left);
		right_keycode = PlayerPrefs.GetString(right);
		sprint_keycode = PlayerPrefs.GetString(sprint);
		crouch_keycode = PlayerPrefs.GetString(crouch);
		flashlight_keycode = PlayerPrefs.GetString(flashlight);
		zoomin_keycode = PlayerPrefs.GetString(zoomin);
		zoomout_keycode = PlayerPrefs.GetString(zoomout);
		camhud_keycode = PlayerPrefs.GetString(cameraoverlay);
		menu_keycode = PlayerPrefs.GetString(menu);
	}
	public static bool ForwardKeyDown()
	{
		// GetKeyDown is true only in the frame the key goes down, GetKey in every frame it is
		// held, and GetKeyUp only in the frame it is released.
		return Input.GetKeyDown(forward_keycode);
	}
	public static bool Forward()
	{
		return Input.GetKey(forward_keycode);
	}
	public static bool ForwardKeyUp()
	{
		return Input.GetKeyUp(forward_keycode);
	}
	public static bool BackwardKeyDown()
	{
		return Input.GetKeyDown(backward_keycode);
	}
	public static bool Backward()
	{
		return Input.GetKey(backward_keycode);
	}
	public static bool BackwardKeyUp()
	{
		return Input.GetKeyUp(backward_keycode);
	}
	public static bool LeftKeyDown()
	{
		return Input.GetKeyDown(left_keycode);
	}
	public static bool Left()
	{
		return Input.GetKey(left_keycode);
	}
	public static bool LeftKeyUp()
	{
		return Input.GetKeyUp(left_keycode);
	}
	public static bool RightKeyDown()
	{
		return Input.GetKeyDown(right_keycode);
	}
	public static bool Right()
	{
		return Input.GetKey(right_keycode);
	}
	public static bool RightKeyUp()
	{
		return Input.GetKeyUp(right_keycode);
	}
	public static bool SprintKeyDown()
	{
		return Input.GetKeyDown(sprint_keycode);
	}
	public static bool Sprint()
	{
		return Input.GetKey(sprint_keycode);
	}
	public static bool SprintKeyUp()
	{
		return Input.GetKeyUp(sprint_keycode);
	}
	public static bool CrouchKeyDown()
	{
		return Input.GetKeyDown(crouch_keycode);
	}
	public static bool Crouch()
	{
		return Input.GetKey(crouch_keycode);
	}
	public static bool CrouchKeyUp()
	{
		return Input.GetKeyUp(crouch_keycode);
	}
	public static bool FlashlightKeyDown()
	{
		return Input.GetKeyDown(flashlight_keycode);
	}
	public static bool Flashlight()
	{
		return Input.GetKey(flashlight_keycode);
	}
	public static bool FlashlightKeyUp()
	{
		return Input.GetKeyUp(flashlight_keycode);
	}
	public static bool ZoomInKeyDown()
	{
		return Input.GetKeyDown(zoomin_keycode);
	}
	public static bool ZoomIn()
	{
		return Input.GetKey(zoomin_keycode);
	}
	public static bool ZoomInKeyUp()
	{
		return Input.GetKeyUp(zoomin_keycode);
	}
	public static bool ZoomOutKeyDown()
	{
		return Input.GetKeyDown(zoomout_keycode);
	}
	public static bool ZoomOut()
	{
		return Input.GetKey(zoomout_keycode);
	}
	public static bool ZoomOutKeyUp()
	{
		return Input.GetKeyUp(zoomout_keycode);
	}
	public static bool CameraOverlayKeyDown()
	{
		return Input.GetKeyDown(camhud_keycode);
	}
	public static bool CameraOverlay()
	{
		return Input.GetKey(camhud_keycode);
	}
	public static bool CameraOverlayKeyUp()
	{
		return Input.GetKeyUp(camhud_keycode);
	}
	/// <summary>
	/// controls_player_manager checks this query to pause the game.
	/// </summary>
	public static bool MenuKeyDown()
	{
		return Input.GetKeyDown(menu_keycode);
	}
	public static bool MenuKey()
	{
		return Input.GetKey(menu_keycode);
	}
	public static bool MenuKeyUp()
	{
		return Input.GetKeyUp(menu_keycode);
	}
	/// <summary>
	/// Mouse queries follow the same down, held and up pattern, with fixed button indices.
	/// </summary>
	public static bool LeftMouseDown()
	{
		return Input.GetMouseButtonDown(0);
	}
	public static bool LeftMouse()
	{
		return Input.GetMouseButton(0);
	}
	public static bool LeftMouseUp()
	{
		return Input.GetMouseButtonUp(0);
	}
	public static bool RightMouseDown()
	{
		return Input.GetMouseButtonDown(1);
	}
	public static bool RightMouse()
	{
		return Input.GetMouseButton(1);
	}
	public static bool RightMouseUp()
	{
		return Input.GetMouseButtonUp(1);
	}
	public static bool MiddleMouseDown()
	{
		return Input.GetMouseButtonDown(2);
	}
	public static bool MiddleMouse()
	{
		return Input.GetMouseButton(2);
	}
	public static bool MiddleMouseUp()
	{
		return Input.GetMouseButtonUp(2);
	}
}

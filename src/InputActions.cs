using UnityEngine;

/// <summary>
/// The player's actions, each bound to its keyboard key and gamepad button.
/// </summary>
public class InputActions {
	public InputAction Special = new InputAction(KeyCode.JoystickButton1);
	public InputAction Interact = new InputAction(KeyCode.E, KeyCode.JoystickButton0);
}

public class InputAction {
	KeyCode[] keys;

	public InputAction(params KeyCode[] keys){
		this.keys = keys;
	}

	/// <summary>
	/// True in the frame one of its keys went down.
	/// </summary>
	public bool WasPressed {
		get {
			foreach(KeyCode key in keys){
				if(Input.GetKeyDown(key)){
					return true;
				}
			}
			return false;
		}
	}
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scrolls a UI Text one character at a time while the player is within 10 units, and restores the
/// full text during interaction.
/// </summary>
public class UItextMarquee : MonoBehaviour {
	public float speed = 0.7f;
	string originalString;
	string newString1;
	string newString2;
	
	Text display;
	int offset = 0;
	float timer;
	
	GameManager gMan;
	
	
	void Start() {
		gMan = GameManager.Instance;
		// Grab a reference to the Text component.
		display = GetComponent<Text>();
		// Grab the original value of the text.
		originalString = display.text;
		
		timer = Random.Range(0f, 1f);
	}
	
	/// <summary>
	/// While interacting, the unscrolled text is shown every frame, overriding the rotation.
	/// </summary>
	void Update() {
		if(gMan.curState == GameManager.GameState.interacting) {
			display.text = originalString;
		}
	}
	

	/// <summary>
	/// Call this after changing display.text from elsewhere, or the scroll keeps using the old
	/// string.
	/// </summary>
	public void UpdateString() {
		originalString = display.text;
	}
	
	void FixedUpdate() {
		timer += Time.deltaTime * speed;
		// Move 1 character at a time.
		if (timer > 1 && Vector3.Distance(transform.position, gMan.player.position) < 10) {	
			timer = 0;

			offset++;
			// offset runs from 0 to Length inclusive, so one step shows the text unrotated before
			// wrapping.
			if (offset > originalString.Length) {

				//	Back to the start.
				offset = 0;
			}

			// Rotates left by offset: "ABCD" with offset 1 becomes "BCDA".
			display.text = originalString.Substring(offset, originalString.Length - offset) + originalString.Substring(0, offset);
		}
	}
}

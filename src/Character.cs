using UnityEngine;

/// <summary>
/// A townsperson's body and schedule. It is despawned, its sprite hidden and its collider off,
/// while GameManager's timeNum is outside wakeTime to sleepTime; 2000 means never.
/// </summary>
public class Character : MonoBehaviour {
	public float wakeTime = 0;
	public float sleepTime = 2000;
	public bool despawned;
	public bool onBus;
	public bool interactable = true;
	public int charaNum;
	public Transform childSprite;
	public NPCmanager npcMan;
	public PlayAudioRandomly aud;

	/// <summary>
	/// A townsperson spawned with useRumor picks one of its conversations at random.
	/// </summary>
	void Start(){
		NPCdialogue npcd = GetComponent<NPCdialogue>();
		if(npcd != null && npcd.useRumor){
			npcd.randomConv = Random.Range(0, npcd.convNames.Count);
			npcd.currentConv = npcd.randomConv;
			npcd.Initialize();
		}
	}

	void Update(){
		float time = GameManager.Instance.timeNum;
		bool asleep = time < wakeTime || time >= sleepTime;
		if(asleep != despawned){
			despawned = asleep;
			childSprite.GetComponent<Renderer>().enabled = !asleep;
			GetComponent<Collider>().enabled = !asleep;
		}
	}
}

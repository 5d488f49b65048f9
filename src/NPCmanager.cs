/*
 * Loads all character animation frames into one array and, on level 1, spawns a random crowd of
 * NPCs around spawn points, sized by mode, quality level, weekday and weather. Each spawned
 * Character goes into npcList and gets a link back to this manager. In cinematic mode the slash
 * key cycles between showing all, some or none of them.
 */
using UnityEngine;
using System.Collections.Generic;

public class NPCmanager : MonoBehaviour {
	//Spawning Positions
	public int maxCharsPerSpawnPoint;
	public Transform NPCprefab, dialoguerPrefab, cameraManager;
	public Transform[] spawnPositions;
	public Transform[] introSpawnPositions;

	public List<Character> npcList = new List<Character>();

	public int characterCount;
	/// <summary>
	/// charFrames holds 24 frames per character plus one extra block: (1 + 142) * 24 = 3432 slots.
	/// </summary>
	private int cc = 142;

	private int hideMode = 0;

	public Sprite[] charFrames;

	void Start(){
		characterCount = cc;
		charFrames = new Sprite[(1+characterCount)*24];

		Resources.LoadAll<Sprite>("characterSheet00").CopyTo(charFrames, 0);
		// Each sheet starts 504 = 21 * 24 slots after the previous one, so character n's frames
		// begin at n * 24; the last sheet has only 408 slots left to fill.
		Resources.LoadAll<Sprite>("characterSheet01").CopyTo(charFrames, 504);
		Resources.LoadAll<Sprite>("characterSheet02").CopyTo(charFrames, 1008);
		Resources.LoadAll<Sprite>("characterSheet03").CopyTo(charFrames, 1512);
		Resources.LoadAll<Sprite>("characterSheet04").CopyTo(charFrames, 2016);
		Resources.LoadAll<Sprite>("characterSheet05").CopyTo(charFrames, 2520);
		Resources.LoadAll<Sprite>("characterSheet06").CopyTo(charFrames, 3024);

		if(UnitySingletonPersistent<GameManager>.Instance.currentLevel == 1){
			if(!UnitySingletonPersistent<GameManager>.Instance.intro && !UnitySingletonPersistent<GameManager>.Instance.cinematic){
				// Quality levels 0 and 1 set the density; any other level keeps the inspector
				// value.
				switch(QualitySettings.GetQualityLevel()){
				case 0:
					maxCharsPerSpawnPoint = 6;
					break;
				case 1:
					maxCharsPerSpawnPoint = 12;
					break;
				}

				// Weekday 8 scales up, 12 becoming ceil(19.2) = 20; stormy weather scales down, 12
				// becoming ceil(9.6) = 10.
				if(UnitySingletonPersistent<GameManager>.Instance.weekDay == 8){
					maxCharsPerSpawnPoint = Mathf.CeilToInt(maxCharsPerSpawnPoint * 1.6f);
				}else if(UnitySingletonPersistent<GameManager>.Instance.stormy){
					maxCharsPerSpawnPoint = Mathf.CeilToInt(maxCharsPerSpawnPoint / 1.25f);
				}

				foreach(Transform spawnPos in spawnPositions){
					// Starting at a random value in [0, max) spawns between 1 and max NPCs per
					// point; with max 0 none spawn.
					for (int i = Random.Range(0, maxCharsPerSpawnPoint); i < maxCharsPerSpawnPoint; i++){
						Vector3 p = spawnPos.position + Random.insideUnitSphere;
						Vector3 niceP = UnitySingletonPersistent<GameManager>.Instance.GetGroundPosition(new Vector2(p.x, p.z));
						// Ground heights above 2.5 are flattened to 0.
						if(niceP.y > 2.5f){
							niceP.y = 0;
						}
						npcList.Add(SpawnNPC(niceP));
					}
				}
			}
			else if(!UnitySingletonPersistent<GameManager>.Instance.cinematic){
				maxCharsPerSpawnPoint = 2;
				foreach(Transform spawnPos in introSpawnPositions){
					for (int i = Random.Range(0, maxCharsPerSpawnPoint); i < maxCharsPerSpawnPoint; i++){
						Vector3 p = spawnPos.position + Random.insideUnitSphere;
						Vector3 niceP = UnitySingletonPersistent<GameManager>.Instance.GetGroundPosition(new Vector2(p.x, p.z));
						if(niceP.y > 2.5f){
							niceP.y = 0;
						}
						npcList.Add(SpawnNPC(niceP));
					}
				}
			}
			else {
				maxCharsPerSpawnPoint = 35;
				foreach(Transform spawnPos in spawnPositions){
					for (int i = Random.Range(0, maxCharsPerSpawnPoint); i < maxCharsPerSpawnPoint; i++){
						Vector3 p = spawnPos.position + Random.insideUnitSphere;
						Vector3 niceP = UnitySingletonPersistent<GameManager>.Instance.GetGroundPosition(new Vector2(p.x, p.z));
						if(niceP.y > 2.5f){
							niceP.y = 0;
						}
						npcList.Add(SpawnNPC(niceP));
					}
				}
			}
		}
	}

	void Update(){
		if(UnitySingletonPersistent<GameManager>.Instance.cinematic && Input.GetKeyDown (KeyCode.Slash)){
			hideMode++;
			if(hideMode > 2){
				hideMode = 0;
			}

			if(hideMode == 0){
				foreach(Character c in npcList){
					c.gameObject.SetActive(true);
				}
			}
			else if(hideMode == 1){
				int num = 0;
				foreach(Character c in npcList){

					// Hides the first fifth of the largest possible crowd, integer-divided, e.g.
					// 35 * 4 / 5 = 28 with four spawn points; the real crowd size is random.
					if(num < maxCharsPerSpawnPoint * spawnPositions.Length / 5){
						c.gameObject.SetActive(false);
					}
					else{
						c.gameObject.SetActive(true);
					}

					num++;
				}
			}
			else{
				foreach(Character c in npcList){
					c.gameObject.SetActive(false);
				}
			}
		}
	}

	private Character SpawnNPC(Vector3 spawnPos){
		Character chara;
		Transform trs;

		trs = Instantiate(NPCprefab, spawnPos, Quaternion.Euler(new Vector3(0, Random.Range(0f, 360f), 0)));

		chara = trs.GetComponent<Character>();
		// NPCdialogue reaches the dialoguer prefab through this back-reference.
		chara.npcMan = this;

		return chara;
	}
}

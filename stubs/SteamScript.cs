// Stand-in for the Steam achievements script: no network; unlocking an achievement marks it
// achieved.
using UnityEngine;

public class SteamScript : MonoBehaviour
{
	public class Achievement
	{
		public int id;
		public bool achieved;
	}

	public Achievement[] achievements = new Achievement[33];

	void Awake()
	{
		for (int i = 0; i < achievements.Length; i++) achievements[i] = new Achievement { id = i };
	}

	public void UnlockAchievement(Achievement achievement) { achievement.achieved = true; }
}

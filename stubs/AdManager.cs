// Stand-in for AdManager, the ads, more-games, achievements and leaderboards services, not their code:
// it logs what it is asked, and its reward video reports itself watched to the end.
using UnityEngine;

public class AdManager : MonoBehaviour
{
	public enum PageType { Menu, InGame, LC, LF }
	public delegate void RewardVideoCallback (bool result);
	public static AdManager instance;
	void Awake ()
	{
		DontDestroyOnLoad (gameObject);
		if (!instance) {
			instance = this;
		} else {
			Destroy (gameObject);
		}
	}
	public void RunActions (PageType page, int level, int coins)
	{
		Debug.Log ("AdManager RunActions " + page + " level " + level + " coins " + coins);
	}
	public void ShowMoreGames ()
	{
		Debug.Log ("AdManager ShowMoreGames");
	}
	public void ShowAchievements ()
	{
		Debug.Log ("AdManager ShowAchievements");
	}
	public void ShowLeaderBoards ()
	{
		Debug.Log ("AdManager ShowLeaderBoards");
	}
	public void ShowRewardVideoWithCallback (RewardVideoCallback callback)
	{
		Debug.Log ("AdManager ShowRewardVideo");
		callback (true);
	}
}

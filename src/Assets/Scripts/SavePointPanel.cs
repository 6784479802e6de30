/*
 * A countdown panel offering to continue the level through a rewarded video. The bar drains 0.008
 * per frame from 1, so it empties after 125 frames (about 2 s at 60 fps) and ExitGame runs once.
 * ContinueGame resumes the game only if the video callback reports true.
 */
using UnityEngine;
using UnityEngine.UI;
public class SavePointPanel : MonoBehaviour {
	float countTimer;
	public Image fillBar;
	bool isShowing;
	static AdManager.RewardVideoCallback sr;

	void Start () {
		countTimer = 1;

		isShowing = true;
	}
	
	// Update is called once per frame
	void Update () {
		if (isShowing) {
			countTimer -= 0.008f;

			fillBar.fillAmount = countTimer;
		} 
		if (countTimer <= 0 && isShowing) {
			isShowing = false;
			ExitGame ();
		}
	}
	public void ContinueGame()
	{
		Debug.Log ("---- MenuWatchVideo Click");
		AdManager.instance.ShowRewardVideoWithCallback (delegate(bool result) {
			if(result)
			{
				GameManager.instance.ContinueAfterVideo ();


			}

		});

	}
	void TestContinueGame()
	{
	}
	public void ExitGame()
	{
		GameManager.instance.CloseWatchVideo ();

	}
	void CallExit()
	{

		GameManager.instance.CloseWatchVideo ();

	}
}

/*
 * Shows the end-of-run result. SetScore counts the score label up from zero in about 30 steps,
 * then writes the play time, and after 1.5 s it moves the replay button into view on its own
 * timer. A replay tap turns off character control and hides the result through MainManager.
 */
using UnityEngine;
using System.Collections;

public class InGameGstarResult : MonoBehaviour
{
	public UILabel scoreLabel;
	public UILabel playTimeLabel;
	public Transform replayButton;

	private int scoreStart = 0; 
	private int scoreEnd = 0;
	private float playTimeTemp = 0.0f;

	public void SetScore(int score, float playTime)
	{
		scoreStart = 0;
		scoreEnd = score;
		playTimeTemp = playTime;

		StopCoroutine("SerScoreBody");
		StartCoroutine("SerScoreBody");

		Invoke("ShowReplayButtonForInvoke", 1.5f);
	}
	
	private IEnumerator SerScoreBody()
	{
		int diff = scoreEnd - scoreStart;
		// Example: a score of 100 gives a step of 4, so 25 updates; a score of zero or less skips
		// the loop.
		int velocity = Mathf.CeilToInt(diff / 30.0f);
		while(scoreStart < scoreEnd)
		{
			scoreStart = Mathf.Min(scoreStart + velocity, scoreEnd);
			scoreLabel.text = scoreStart.ToString();
			yield return new WaitForSeconds(0.03f);
		}

		SetPlayTime(playTimeTemp);
		yield return null;
	}

	private void SetPlayTime(float time)
	{
		// The cast binds before the division, so whole seconds are divided as integers: 125.5
		// gives 2 minutes and leaves 5.5.
		int m = (int) time / 60;
		time -= m * 60;
		int s = (int) time / 1;
		int ms = (int) ((time % 1) * 1000);
		// Following that example, the text is "2:5:500"; under a minute, 42.25 shows "42:250".
		string format = (m <= 0) ? "{0}:{1}" : "{2}:{0}:{1}";
		playTimeLabel.text = new System.Text.StringBuilder().AppendFormat(format, s, ms, m).ToString();
	}

	private void ShowReplayButtonForInvoke()
	{
		replayButton.localPosition = new Vector3(0, -200, 0);
	}

	public void TouchReplay(GameObject sender)
	{
		MainManager.Instance.stageObject.EnableCharacterControl(false);
		MainManager.Instance.HideGstarResult(true);
	}
}

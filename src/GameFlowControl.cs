using UnityEngine;

/// <summary>
/// On the object tagged GameController. PlayerControl reports crashes and revives here; EndGame
/// finishes the game once: the score keeper scores the end, then GameHasEnded goes out.
/// </summary>
public class GameFlowControl : MonoBehaviour
{
	[HideInInspector]
	public bool playerCrashed = false;
	[HideInInspector]
	public int revives = 0;
	[HideInInspector]
	public bool gameEnded = false;

	//---------------------------------------------------------------------------------------
	public void OnPlayerCrash()
	{
		playerCrashed = true;
	}
	//---------------------------------------------------------------------------------------
	public void OnPlayerRevive()
	{
		playerCrashed = false;
		revives++;
	}
	//---------------------------------------------------------------------------------------
	public void EndGame()
	{
		if (gameEnded)
			return;
		gameEnded = true;

		GameObject keeper = GameObject.FindGameObjectWithTag("scoreKeeper");
		if (keeper != null)
		{
			ScoreData score = keeper.GetComponent<ScoreData>();
			if (score != null)
			{
				score.OnEndGame();
			}
		}
		Messenger.Invoke("GameHasEnded");
	}
}

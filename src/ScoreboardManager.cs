/*
 * Writes text and colour to three TextMesh labels (Title, KickNum, Score) and up to three Score_N
 * rows under the first child transform, switching among welcome, in-game, game-over, warning and
 * high-score displays. Every method looks up its labels by name on each call, so the first child
 * must hold children with those exact names. SetErrorString turns the three main labels orange-red
 * and ClearErrorString turns them back to amber; the other state methods change only their text,
 * so those colours stay as last set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// Display Score, Penalties (Kicks), Gameover
public class ScoreboardManager : MonoBehaviour
{
	private void Start()
	{
		// Init
		transform.GetChild (0).FindChild ("Title").GetComponent<TextMesh>().text = "WELCOME";
		transform.GetChild (0).FindChild ("KickNum").GetComponent<TextMesh>().text = "GAZE MENU BALLS";
		transform.GetChild (0).FindChild ("Score").GetComponent<TextMesh>().text = "TO START PLAYING";
	}

	// Display Score
	public void SetScoreString(int score)
	{
		// The "000" format pads to three digits, so 7 shows as "SCORE: 007", and values above 999
		// print in full.
		transform.GetChild (0).FindChild ("Score").GetComponent<TextMesh>().text = "SCORE: "+ score.ToString ("000");
	}
	// Display Penalties
	public void SetPenaltiesNumString(int num)
	{
		// The "00" format pads to two digits, so 3 shows as "KICK N: 03".
		transform.GetChild (0).FindChild ("KickNum").GetComponent<TextMesh>().text = "KICK N: "+ num.ToString ("00");
	}
	
	// Display Game Over
	public void SetGameOverMode()
	{
		transform.GetChild (0).FindChild ("Title").GetComponent<TextMesh>().text = "GAME OVER";
		transform.GetChild (0).FindChild ("KickNum").GetComponent<TextMesh>().text = "GAZE MENU BALLS";
		transform.GetChild (0).FindChild ("Score").GetComponent<TextMesh>().text = "TO PLAY AGAIN";
	}
	
	// Display InGame UI
	public void SetInGameMode()
	{
		transform.GetChild (0).FindChild ("Title").GetComponent<TextMesh>().text = "PENALTIES";
		// Resets both counters, showing "KICK N: 00" and "SCORE: 000".
		SetPenaltiesNumString (0);
		SetScoreString (0);
	}
	
	// Display High score
	public void SetHighScores(DateTime[] topscoresDates, string[] topPlayers, int[] topscores)
	{
		// Stops at three rows or the dates array length, whichever is smaller; topPlayers and
		// topscores must be at least as long for the indexes reached.
		for (int i = 0; (i < 3) && (i < topscoresDates.Length); i++)
		{
			TextMesh textmesh = transform.GetChild (0).FindChild ("Score_"+i).GetComponent<TextMesh>();
			// ToBinary is zero for default(DateTime), which marks an empty slot and shows as a
			// single dot.
			if (topscoresDates [i].ToBinary() == 0) {
				textmesh.text = ".";
			}
			else {
				// Shows the date and time, the player name passed through StringExt.Truncate with
				// 4 and left-aligned in a four-wide field, and the score padded to three digits.
				textmesh.text = string.Format ("{0:dd/MM/yyyy HH:mm:ss} {1, -4}  {2:000}", topscoresDates [i], StringExt.Truncate (topPlayers [i], 4), topscores [i]);

			}
			// Sets each row to amber on every call, so a highlight from the other overload does
			// not linger.
			textmesh.color = new Color (237.0f / 255.0f, 171.0f / 255.0f, 36.0f / 255.0f);
		}
	}
	
	// Display All High Scores List, show current record to player
	public void SetHighScores(DateTime[] topscoresDates, string[] topPlayers, int[] topscores, int currentScoreIdx)
	{
		// Unlike the first overload, this loop is bounded by the scores array length rather than
		// the dates.
		for (int i = 0; (i < 3) && (i < topscores.Length); i++)
		{
			TextMesh textmesh = transform.GetChild (0).FindChild ("Score_"+i).GetComponent<TextMesh>();
			if (topscoresDates [i].ToBinary() == 0) {
				textmesh.text = ".";
			}
			else {
				textmesh.text = string.Format ("{0:dd/MM/yyyy HH:mm:ss} {1, -4}  {2:000}", topscoresDates [i], StringExt.Truncate (topPlayers [i], 4), topscores [i]);
			}
			textmesh.color = new Color (237.0f/255.0f, 171.0f/255.0f, 36.0f/255.0f);
			
			// Only the row at currentScoreIdx turns orange-red; an index outside 0–2, such as -1,
			// highlights nothing.
			if (i == currentScoreIdx)
				textmesh.color = new Color (255.0f/255.0f, 91.0f/255.0f, 36.0f/255.0f);
		}
	}
	
	// Set Error Bad position string
	public void SetErrorString()
	{
		transform.GetChild (0).FindChild ("Title").GetComponent<TextMesh>().text = "WARNING";
		transform.GetChild (0).FindChild ("Title").GetComponent<TextMesh>().color =  new Color (255.0f/255.0f, 85.0f/255.0f, 22.0f/255.0f);
		transform.GetChild (0).FindChild ("KickNum").GetComponent<TextMesh>().text = "STAY BEHIND BALL";
		transform.GetChild (0).FindChild ("KickNum").GetComponent<TextMesh>().color =  new Color (255.0f/255.0f, 85.0f/255.0f, 22.0f/255.0f);
		transform.GetChild (0).FindChild ("Score").GetComponent<TextMesh>().text = "LINE TO PLAY";
		transform.GetChild (0).FindChild ("Score").GetComponent<TextMesh>().color =  new Color (255.0f/255.0f, 85.0f/255.0f, 22.0f/255.0f);
	}
	
	// Clear Error Bad position string
	public void ClearErrorString(int score, int numPenalties)
	{
		// Restores the in-game title and amber colours, then rewrites both counters through the
		// setters.
		transform.GetChild (0).FindChild ("Title").GetComponent<TextMesh>().text = "PENALTIES";
		transform.GetChild (0).FindChild ("Title").GetComponent<TextMesh>().color =  new Color (237.0f/255.0f, 171.0f/255.0f, 36.0f/255.0f);
		transform.GetChild (0).FindChild ("KickNum").GetComponent<TextMesh>().color =  new Color (237.0f/255.0f, 171.0f/255.0f, 36.0f/255.0f);
		transform.GetChild (0).FindChild ("Score").GetComponent<TextMesh>().color =  new Color (237.0f/255.0f, 171.0f/255.0f, 36.0f/255.0f);
		SetPenaltiesNumString (numPenalties);
		SetScoreString (score);
	}
}

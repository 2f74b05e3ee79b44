/*
 * Opens the platform leaderboard UI when ShowLeaderboard is called by name.
 */
using UnityEngine;

public class ForGooglePlayConsole : MonoBehaviour {

	/// <summary>
	/// Reached through Invoke from ButtonController.Rating, which is why it can stay private.
	/// </summary>
	private void ShowLeaderboard(){
		Social.ShowLeaderboardUI();
	}
}

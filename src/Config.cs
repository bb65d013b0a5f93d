/*
 * Sets up Google Play Games as the platform behind Unity's Social API when the component starts.
 * After that, signin authenticates, a successful sign-in reports the stored total score, and a
 * successful report opens the leaderboard UI, each step running in the previous one's callback.
 */
using System.Collections;using System.Collections.Generic;using UnityEngine;using UnityEngine.SocialPlatforms;using UnityEngine.SocialPlatforms.GameCenter;

using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class Config : MonoBehaviour
{

	public int  Score;

	void Start (){
		init ();
	}

	public void init(){
		PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
		PlayGamesPlatform.InitializeInstance(config);
		// Activate comes after InitializeInstance so that later Social calls go through Play Games
		// with this configuration.
		PlayGamesPlatform.Activate();
	}


	public void signin (){
		Social.localUser.Authenticate ((bool success) => {
			if (success) {
				// Continue with Play Games Services
				UpdateScore ();
				
			} else {
				Debug.Log("Error Sign-in to LeaderBoard");
				
			}
		}); 
	}


	public void UpdateScore(){
		// The total score is reported; on success, the leaderboard UI is shown.
		Social.ReportScore(UserPrefs.totalScore, "LEADERBOARD_ID_PLACEHOLDER", (bool success) => 
		                   { if (success) {  
								ShowLeaderBoard(); 
							} else { Debug.Log("Error in Updating score"); } 
			
		}); 
	}



	public void ShowLeaderBoard(){


		PlayGamesPlatform.Instance.ShowLeaderboardUI ("LEADERBOARD_ID_PLACEHOLDER");
	
	
	}
}

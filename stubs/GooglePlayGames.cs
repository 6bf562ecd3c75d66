//Stand-in for Google Play Games (GooglePlayGames), a sign-in service: the player is signed in at once, and what is
//reported is kept and said
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames {
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser {
		//What was reported, as "id value"
		public readonly List<string> reported = new List<string>();
		private bool signedIn;

		//Makes Play Games the platform behind Social
		public static void Activate() {
			Social.Active = new PlayGamesPlatform();
		}
		//The platform stands for its one local player too
		public ILocalUser localUser {
			get { return this; }
		}
		public bool authenticated {
			get { return signedIn; }
		}
		public void Authenticate(Action<bool> callback) {
			signedIn = true;
			callback(true);
		}
		public void ReportProgress(string achievementID, double progress, Action<bool> callback) {
			Report(achievementID + " " + progress, callback);
		}
		public void ReportScore(long score, string board, Action<bool> callback) {
			Report(board + " " + score, callback);
		}
		private void Report(string what, Action<bool> callback) {
			reported.Add(what);
			Console.WriteLine("[Play Games] reported " + what);
			callback(true);
		}
		public void ShowAchievementsUI() {
			Console.WriteLine("[Play Games] achievements UI opened");
		}
		public void ShowLeaderboardUI() {
			Console.WriteLine("[Play Games] leaderboards UI opened");
		}
	}
}

//Stand-in for Unity Ads (UnityEngine.Advertisements), an ad service: no ad is fetched; showing one says which placement it was
using System;

namespace UnityEngine.Advertisements {
	public static class Advertisement {
		private static bool initialized;

		public static void Initialize(string gameId) {
			initialized = true;
		}
		public static bool IsReady(string placementId) {
			return initialized;
		}
		public static void Show(string placementId) {
			Console.WriteLine("[Unity Ads] Show(" + placementId + ")");
		}
	}
}

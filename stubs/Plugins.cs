// Stand-ins for the game's plug-ins and services: Unity's Social API, the Google Play Games sign-in
// service (GooglePlayGames), the Unity Ads service (UnityEngine.Advertisements), the Standard Assets'
// on-screen joystick input (CrossPlatformInput) and their image effects' base (ImageEffects).
// Nothing leaves this machine: sign-in always succeeds, reports are kept and printed, ads are printed.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms {
	public interface ILocalUser {
		bool authenticated { get; }
		void Authenticate (Action<bool> callback);
	}

	public interface ISocialPlatform {
		ILocalUser localUser { get; }
		void ReportScore (long score, string board, Action<bool> callback);
		void ReportProgress (string achievementID, double progress, Action<bool> callback);
		void ShowAchievementsUI ();
	}
}

namespace UnityEngine {
	public static class Social {
		/// <summary>
		/// Null until PlayGamesPlatform.Activate fills it, so Social calls made before that throw
		/// NullReferenceException, whereas Unity starts with a default platform.
		/// </summary>
		public static ISocialPlatform Active;
		public static ILocalUser localUser { get { return Active.localUser; } }

		public static void ReportScore (long score, string board, Action<bool> callback) {
			Active.ReportScore(score, board, callback);
		}

		public static void ReportProgress (string achievementID, double progress, Action<bool> callback) {
			Active.ReportProgress(achievementID, progress, callback);
		}

		public static void ShowAchievementsUI () {
			Active.ShowAchievementsUI();
		}
	}
}

namespace GooglePlayGames {
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser {
		static PlayGamesPlatform instance;
		public Dictionary<string, long> scores = new Dictionary<string, long>();
		public Dictionary<string, double> achievements = new Dictionary<string, double>();

		public bool authenticated { get; private set; }
		public ILocalUser localUser { get { return this; } }

		public static PlayGamesPlatform Activate () {
			instance = instance ?? new PlayGamesPlatform();
			Social.Active = instance;
			return instance;
		}

		public void Authenticate (Action<bool> callback) {
			authenticated = true;
			Debug.Log("Google Play: signed in");
			callback(true);
		}

		public void ReportScore (long score, string board, Action<bool> callback) {
			scores[board] = score;
			callback(true);
		}

		public void ReportProgress (string achievementID, double progress, Action<bool> callback) {
			achievements[achievementID] = progress;
			callback(true);
		}

		public void ShowAchievementsUI () {
			Debug.Log("Google Play achievements: " + string.Join(", ", achievements));
		}

		public void ShowLeaderboardUI (string board) {
			long score;
			scores.TryGetValue(board, out score);
			Debug.Log("Google Play leaderboard '" + board + "': " + score);
		}

		public void SignOut () {
			authenticated = false;
			Debug.Log("Google Play: signed out");
		}
	}
}

namespace UnityEngine.Advertisements {
	public static class Advertisement {
		static bool initialized;

		/// <summary>
		/// Fixed at true, where Unity Ads reports support only on the platforms it serves.
		/// </summary>
		public static bool isSupported { get { return true; } }

		public static void Initialize (string gameId, bool testMode) {
			initialized = true;
		}

		/// <summary>
		/// True as soon as Initialize has run, with its game ID and test mode ignored, where Unity
		/// Ads is ready only once an ad has loaded.
		/// </summary>
		public static bool isReady () {
			return initialized;
		}

		public static void Show () {
			Debug.Log("Ad shown");
		}
	}
}

namespace UnityStandardAssets.CrossPlatformInput {
	public static class CrossPlatformInputManager {
		static Dictionary<string, float> axes = new Dictionary<string, float>();

		public static void SetAxis (string name, float value) {
			axes[name] = value;
		}

		public static float GetAxisRaw (string name) {
			float value;
			axes.TryGetValue(name, out value);
			return value;
		}
	}
}

namespace UnityStandardAssets.ImageEffects {
	public class ImageEffectBase : MonoBehaviour {
		Material made;
		public Material material { get { return made ?? (made = new Material()); } }
	}

	public static class ImageEffects {
		public static void RenderDistortion (Material material, RenderTexture source, RenderTexture destination, float angle, Vector2 center, Vector2 radius) {
			material.SetFloat("_Angle", angle);
			material.SetVector("_CenterRadius", new Vector4(center.x, center.y, radius.x, radius.y));
			Graphics.Blit(source, destination, material);
		}
	}
}

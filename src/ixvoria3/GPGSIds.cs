/*
 * Collects achievement and leaderboard identifier strings as constants in one static class, so
 * callers refer to them by name.
 */
using UnityEngine;

namespace ixvoria3{
	public static class GPGSIds {
		public const string achievement_achievement_5 = "ACHIEVEMENT_5_ID";
		/// <summary>
		/// This is the only leaderboard identifier here; the other five constants are achievements.
		/// </summary>
		public const string leaderboard_high_score = "LEADERBOARD_HIGH_SCORE_ID";
		public const string achievement_achievement_1 = "ACHIEVEMENT_1_ID";
		public const string achievement_achievement_2 = "ACHIEVEMENT_2_ID";
		public const string achievement_achievement_3 = "ACHIEVEMENT_3_ID";
		public const string achievement_achievement_4 = "ACHIEVEMENT_4_ID";
		}
	}

/*
 * Names of the PlayerPrefs keys; MonsterController reads BODY_COUNT_KEY.
 */
using UnityEngine;

public class GameSettings
{

		public static string BEST_STREAK_KEY = "BestStreak";
		public static string BODY_COUNT_KEY = "BodyCount";
}

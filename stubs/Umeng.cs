// Stand-in for the Umeng analytics SDK: nothing is reported; each call writes one Debug.Log line.
using UnityEngine;

namespace Umeng {

	public class GA {
		public enum BonusSource { 过关奖励 }

		public static void Bonus(double coin, BonusSource source) {
			Debug.Log("GA.Bonus " + coin + " " + source);
		}

		public static void FailLevel(string level) {
			Debug.Log("GA.FailLevel " + level);
		}
	}
}

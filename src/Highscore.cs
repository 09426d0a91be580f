/*
 * Plain record for one high-score row: ID, name, score and time.
 */
using UnityEngine;

public class Highscore {

		public int ID {
			get;
			set;
		}

		public string PlayerName {
			get;
			set;
		}

		public float Score {
			get;
			set;
		}

		public float _Time {
			get;
			set;
		}
}

/*
 * Internal achievement type and state codes with explicit integer values.
 */
using UnityEngine;

namespace UnityEngine.SocialPlatforms {
	internal enum GPGACType {
		Type_Standard = 0,
		Type_Incremental = 1
	}

	internal enum GPGACState {
		State_Unlocked = 0,
		State_Revealed = 1,
		State_Hidden = 2
	}
	
}

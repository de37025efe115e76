/*
 * Two stage target kinds; Normal is value 0 and therefore the default.
 */
using UnityEngine;

public enum StageTargetType {
	Normal,
	Large,
}

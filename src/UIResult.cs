/*
 * Declares no members; anything it does comes from BaseUIBehaviour.
 */
using UnityEngine;

public class UIResult : BaseUIBehaviour {
}

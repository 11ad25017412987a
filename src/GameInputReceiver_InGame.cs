/*
 * Forwards touch down, up and move to receiverGO as SendMessage calls carrying the position.
 * receiverGO must be assigned before the first touch, and holds are ignored.
 */
using UnityEngine;

public class GameInputReceiver_InGame : GameInputReceiver {

	override public void TouchDown( Vector2 pos )
	{
		receiverGO.SendMessage("OnTouchDown",pos, SendMessageOptions.DontRequireReceiver);
	}
	override public void TouchUp( Vector2 pos )
	{
		receiverGO.SendMessage("OnTouchUp",pos, SendMessageOptions.DontRequireReceiver);
	}
	override public void TouchMove( Vector2 pos )
	{
		receiverGO.SendMessage("OnTouchMove",pos, SendMessageOptions.DontRequireReceiver);
	}
}

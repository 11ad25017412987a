/*
 * Turns the first touch of each frame into the receiver's TouchDown, TouchMove, TouchHold or
 * TouchUp, by its phase, and does nothing while no touch is down.
 */
using UnityEngine;

public class GameInput_Mobile:GameInputUpdater
{
	public GameInput_Mobile ()
	{
	}

	public override void Update() 
	{
		if(Input.touchCount <= 0)
		{
			return;
		}

		Touch touch = Input.GetTouch(0);
		switch(touch.phase)
		{
		case TouchPhase.Began:
			receiver.TouchDown(touch.position);
			break;
		case TouchPhase.Moved:
			receiver.TouchMove(touch.position);
			break;
		case TouchPhase.Stationary:
			receiver.TouchHold(touch.position);
			break;
		case TouchPhase.Ended:
		case TouchPhase.Canceled:
			receiver.TouchUp(touch.position);
			break;
		}
	}
}

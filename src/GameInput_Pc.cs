/*
 * Turns the left mouse button's state into receiver touch events each frame, and adds keyboard
 * controls for the time scale.
 */
using UnityEngine;

public class GameInput_Pc:GameInputUpdater
{
	private Vector2 prevPos = Vector2.zero;

	public GameInput_Pc ()
	{
	}

	public override void Update() 
	{
		Vector2 pos = Input.mousePosition;
		
		if(Input.GetMouseButtonDown(0))
		{
			receiver.TouchDown(pos);
		}
		if(Input.GetMouseButtonUp(0))
		{
			receiver.TouchUp(pos);
		}
		
		if(Input.GetMouseButton(0))
		{
			// While the button is held, an unmoved cursor reports TouchHold and a moved one
			// reports TouchMove. On the press frame, TouchDown fires as well.
			if(prevPos == pos)
			{
				receiver.TouchHold(pos);
			}
			else
			{
				receiver.TouchMove(pos);				
			}
		}		
		
		prevPos = pos;
		
		// for debug in editor.
		if (Input.GetKeyDown(KeyCode.I))
		{	
			Time.timeScale += 0.5f;
		}
		if (Input.GetKeyDown(KeyCode.O))
		{
			Time.timeScale -= 0.5f;
		}
		if (Input.GetKeyDown(KeyCode.P))
		{
			Time.timeScale = 1.0f;
		}
	}
}

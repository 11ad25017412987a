/*
 * Routes each frame's input to game code. Awake chooses an updater by platform, creates an in-game
 * receiver, points the receiver back at this component and hands the receiver to the updater.
 * Update then polls the updater each frame, and the updater calls the receiver's Touch methods.
 */
using UnityEngine;

public class GameInputUpdater
{
	public GameInputReceiver receiver { get; set; }
	virtual public void Update() {}
}

public class GameInputReceiver
{
	public GameInput input { get; set;  }
	virtual public GameObject receiverGO { get; set; }
	virtual public void TouchDown( Vector2 pos ) {}
	virtual public void TouchUp( Vector2 pos ) {}
	virtual public void TouchMove( Vector2 pos ) {}
	virtual public void TouchHold( Vector2 pos ) {}	
}

public class GameInput : MonoBehaviour {
	public GameInputReceiver _receiver { get; protected set; }
	public GameInputUpdater _updater { get; protected set; }

	void Awake () 
	{
		RuntimePlatform platform = Application.platform;
		
		// iOS or Android 이면 터치 이벤트로
		// 아니면 마우스 이벤트로 Updater 세팅.	
		if(platform == RuntimePlatform.Android || 
			platform == RuntimePlatform.IPhonePlayer )
		{
			_updater = new GameInput_Mobile();			
		}
		else
		{
			_updater = new GameInput_Pc();
		}
		
		_receiver = new GameInputReceiver_InGame();
		_receiver.input = this;
		// GameInput_Pc calls its receiver without a null check, so this link must exist before the
		// first Update runs.
		_updater.receiver = _receiver;
	}
	
	// Update is called once per frame
	void Update () {
		if(_updater != null)
		{
			_updater.Update();	
		}
	}
}

using System;
using UnityEngine;

/// <summary>
/// Calls an action every given seconds of game time, counted in OnUpdate, until Stop.
/// </summary>
public class Timer
{
  private float seconds;
  private float elapsed;
  private Action action;

  public void StartRepeat( float _seconds, Action _action )
  {
    seconds = _seconds;
    elapsed = 0;
    action = _action;
  }

  public void Stop()
  {
    action = null;
  }

  public void OnUpdate()
  {
    if( null == action ) return;

    elapsed += Time.deltaTime;
    // The action may Stop the timer, so it is checked on every tick.
    while( null != action && seconds <= elapsed ) {
      elapsed -= seconds;
      action();
    }
  }
}

using UnityEngine;

/// <summary>
/// Base of the game's behaviours; cTransform is this component's Transform, looked up on first use.
/// </summary>
public class BaseBehaviour : MonoBehaviour
{
  private Transform _cTransform;
  public Transform cTransform
  {
    get
    {
      if( null == _cTransform ) {
        _cTransform = transform;
      }
      return _cTransform;
    }
  }
}

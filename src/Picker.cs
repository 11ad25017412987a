using UnityEngine;

/// <summary>
/// Finds the component on the collider under a screen point.
/// </summary>
public class Picker
{
  public static T Pick<T>( ref Vector2 screenPos, int layer ) where T : Component
  {
    Vector2 worldPos = Camera.main.ViewportToWorldPoint( Camera.main.ScreenToViewportPoint( screenPos ) );
    Collider2D collider = Physics2D.OverlapPoint( worldPos, 1 << layer );
    if( null == collider ) return null;

    return collider.GetComponent<T>();
  }
}

using UnityEngine;

/// <summary>
/// One coloured cell; plays its animation when cleared.
/// </summary>
public class Block : BaseBehaviour
{
  public GameEnum.BlockColor color;
  public UISprite sprite;
  public Animation cAnimation;

  public void PlayAnim()
  {
    cAnimation.Play();
  }

  public void SetDepth( int depth )
  {
    sprite.depth = depth;
  }

  public void AddDepth( int depth )
  {
    sprite.depth += depth;
  }
}

/*
 * One grid cell. Its depth setter also sets the sprite's depth, and assigning a block gives that
 * block depth one above the cell; assigning null only clears the field.
 */
using UnityEngine;

public class Guide : BaseBehaviour
{
  public UISprite sprite;
  public int x;
  public int y;

  private int _depth;
  public int depth
  {
    get { return _depth; }
    set { _depth = value; sprite.depth = value; }
  }

  private Block _block;
  public Block block
  {
    get { return _block; }
    set
    {
      _block = value;
      if( null != _block ) {
        _block.SetDepth( depth + 1 );
      }
    }
  }
}

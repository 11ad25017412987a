using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scores and the saved board, one for the program. Loads the save when it wakes and writes the
/// board when the application pauses or quits.
/// </summary>
public class GameData : MonoBehaviour
{
  public static GameData instance { get; private set; }

  public class BlockInfo
  {
    public int x;
    public int y;
    public GameEnum.BlockColor color;

    public BlockInfo( int _x, int _y, GameEnum.BlockColor _color )
    {
      x = _x;
      y = _y;
      color = _color;
    }
  }

  public Stage stage { get; set; }
  public int bestScore;
  public List<BlockInfo> infors = new List<BlockInfo>();

  private int _currentScore;
  /// <summary>
  /// The best score follows the current one whenever it is passed.
  /// </summary>
  public int currentScore
  {
    get { return _currentScore; }
    set
    {
      _currentScore = value;
      if( bestScore < _currentScore ) {
        bestScore = _currentScore;
      }
    }
  }

  private void Awake()
  {
    instance = this;
    SaveLoader.Load();
  }

  private void OnApplicationPause( bool pause )
  {
    if( pause ) {
      save();
    }
  }

  private void OnApplicationQuit()
  {
    save();
  }

  private void save()
  {
    infors.Clear();
    for( int y = 0 ; y < stage.maxY ; ++y ) {
      for( int x = 0 ; x < stage.maxX ; ++x ) {
        var guide = stage.GetGuide( x, y );
        if( null != guide.block ) {
          infors.Add( new BlockInfo( x, y, guide.block.color ) );
        }
      }
    }

    SaveLoader.Save();
  }
}

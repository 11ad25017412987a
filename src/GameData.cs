using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scores and the saved board, one for the program.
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
  }
}

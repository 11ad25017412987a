using UnityEngine;

/// <summary>
/// Shared enums and the grid's layout in stage units: offset is one cell, start the local position
/// of guide (0,0).
/// </summary>
public class GameEnum
{
  public enum BlockColor { None, Sky, Pink }

  public enum StageFsmType { None, Start, Restart, GenerateBlocks, Play, Check, Result }

  public static readonly Vector2 offset = new Vector2( 70, 70 );
  public static readonly Vector2 start = new Vector2( -245, -140 );
}

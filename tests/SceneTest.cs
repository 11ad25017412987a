using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior( DisableTestParallelization = true )]

/// <summary>
/// Runs each test on the example's scene with its own data folder, and keeps what it prints.
/// </summary>
public abstract class SceneTest : IDisposable
{
  protected readonly StringWriter log = new StringWriter();
  private readonly TextWriter console = Console.Out;
  private readonly string data = Directory.CreateTempSubdirectory().FullName;

  protected SceneTest()
  {
    Console.SetOut( log );
    Application.persistentDataPath = data;
    Application.platform = RuntimePlatform.LinuxPlayer;
  }

  public void Dispose()
  {
    Console.SetOut( console );
    Directory.Delete( data, true );
  }

  /// <summary>Sets a block of the colour on the guide at each x, y pair, as FsmUnit_Restart does.</summary>
  protected static void Put( Scene scene, GameEnum.BlockColor color, params int[] cells )
  {
    for( int i = 0 ; i < cells.Length ; i += 2 ) {
      var block = scene.stage.blockProvider.GetBlock( color );
      block.cTransform.parent = scene.stage.objectParent;
      scene.stage.GetGuide( cells[ i ], cells[ i + 1 ] ).block = block;
    }
  }

  /// <summary>Fills every free cell in a checkerboard of both colours, so no form fits.</summary>
  protected static void Fill( Scene scene )
  {
    for( int y = 0 ; y < scene.stage.maxY ; ++y ) {
      for( int x = 0 ; x < scene.stage.maxX ; ++x ) {
        if( null == scene.stage.GetGuide( x, y ).block ) Put( scene, 0 == ( x + y ) % 2 ? GameEnum.BlockColor.Sky : GameEnum.BlockColor.Pink, x, y );
      }
    }
  }

  /// <summary>
  /// A slot whose form has two or three cells: it reaches past its first cell, and cannot clear a
  /// square on its own. Of the five forms dealt three at a time, one always has.
  /// </summary>
  protected static int SmallSlot( Scene scene )
  {
    return Enumerable.Range( 0, 3 ).First( slot => null != scene.FormAt( slot ) && 2 <= scene.FormAt( slot ).blocks.Count && scene.FormAt( slot ).blocks.Count < 4 );
  }

  protected static int AnySlot( Scene scene )
  {
    return Enumerable.Range( 0, 3 ).First( slot => null != scene.FormAt( slot ) );
  }

  protected static string Grid( Scene scene )
  {
    return string.Join( "\n", scene.Screen().Split( '\n' ).Where( line => line.Length == 8 && line.Trim( '.', 'S', 'P' ).Length == 0 ) );
  }

  /// <summary>What was printed since the last call.</summary>
  protected string Said()
  {
    var said = log.ToString();
    log.GetStringBuilder().Clear();
    return said;
  }
}

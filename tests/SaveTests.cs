using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Best score, score and board kept across runs through SaveLoader.</summary>
public class SaveTests : SceneTest
{
  [Fact]
  public void WithNoSaveTheGameStartsFreshAtHome()
  {
    Assert.False( File.Exists( Application.persistentDataPath + "/rectangle" ) );
    var scene = new Scene();
    Assert.Empty( GameData.instance.infors );
    Assert.StartsWith( "panels: home\nhome best: 0\n", scene.Screen() );
  }

  [Fact]
  public void APausedGameResumesAndGoingHomeEndsIt()
  {
    var scene = new Scene();
    scene.Run( "click play" );
    foreach( var cell in new[] { 0, 0, 1, 0, 0, 1, 1, 1 }.Chunk( 2 ) ) Put( scene, cell[ 0 ], cell[ 1 ], GameEnum.BlockColor.Sky );
    Put( scene, 3, 0, GameEnum.BlockColor.Pink );
    Put( scene, 5, 0, GameEnum.BlockColor.Sky );
    scene.Run( "drag " + SmallSlot( scene ) + " 5 5" );
    var grid = Grid( scene );
    Engine.Broadcast( "OnApplicationPause", true );

    scene = new Scene();
    Assert.StartsWith( "panels: play\nplay score: 40\nplay best: 40\n", scene.Screen() );
    Assert.Equal( grid, Grid( scene ) );
    Assert.Equal( GameEnum.BlockColor.Pink, scene.stage.GetGuide( 3, 0 ).block.color );
    Assert.Equal( GameEnum.BlockColor.Sky, scene.stage.GetGuide( 5, 0 ).block.color );
    Assert.Equal( 3, scene.stage.data.forms.Count );

    scene.Run( "click pause" );
    scene.Run( "click home" );
    Engine.Broadcast( "OnApplicationQuit" );
    scene = new Scene();
    Assert.StartsWith( "panels: home\nhome best: 40\n", scene.Screen() );
  }
}

/*
 * Checks what the game keeps between runs through its own application events, each test starting
 * from an empty data folder. Broadcasting OnApplicationPause during a game and then building a new
 * Scene should bring back the play panel, score, board, block colours and forms. Going home and
 * then quitting should keep only the best score.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>Best score, score and board kept across runs through SaveLoader.</summary>
public class SaveTests : SceneTest
{
  [Fact]
  public void WithNoSaveTheGameStartsFreshAtHome()
  {
    // The save is the file "rectangle" in persistentDataPath.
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
    // The drop below clears this Sky square for 40 points; the single blocks and the mixed bottom
    // row stay, so the restored grid and its colours can be compared.
    Put( scene, GameEnum.BlockColor.Sky, 0, 0, 1, 0, 0, 1, 1, 1 );
    Put( scene, GameEnum.BlockColor.Pink, 3, 0 );
    Put( scene, GameEnum.BlockColor.Sky, 5, 0 );
    Put( scene, GameEnum.BlockColor.Pink, 0, 7, 2, 7, 4, 7, 6, 7 );
    Put( scene, GameEnum.BlockColor.Sky, 1, 7, 3, 7, 5, 7, 7, 7 );
    scene.Run( "drag " + SmallSlot( scene ) + " 5 5" );
    var grid = Grid( scene );
    // The pause saves the game, so the next Scene loads into play instead of the home panel.
    Engine.Broadcast( "OnApplicationPause", true );

    scene = new Scene();
    Assert.StartsWith( "panels: play\nplay score: 40\nplay best: 40\n", scene.Screen() );
    Assert.Equal( grid, Grid( scene ) );
    Assert.Equal( GameEnum.BlockColor.Pink, scene.stage.GetGuide( 3, 0 ).block.color );
    Assert.Equal( GameEnum.BlockColor.Sky, scene.stage.GetGuide( 5, 0 ).block.color );
    Assert.Equal( 3, scene.stage.data.forms.Count );

    scene.Run( "click pause" );
    scene.Run( "click home" );
    // After going home, only the best score of 40 survives the quit.
    Engine.Broadcast( "OnApplicationQuit" );
    scene = new Scene();
    Assert.StartsWith( "panels: home\nhome best: 40\n", scene.Screen() );
  }
}

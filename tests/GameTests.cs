/*
 * Drives the game's real scene through text commands and checks what it shows, prints and stores.
 * Each test builds a fresh Scene and sends it commands through Run: "click" with a button name,
 * "drag" with a slot and a target x and y cell, or "key" with a letter. Screen() gives the panel
 * text, Grid picks the board rows out of it, and Said() returns and then empties the captured
 * console. playing() starts a game and discards the launch output, so later Said() calls see only
 * what the test's own commands print.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The game's jobs, driven through the example's scene and commands.</summary>
public class GameTests : SceneTest
{
  private const GameEnum.BlockColor Sky = GameEnum.BlockColor.Sky;
  private const GameEnum.BlockColor Pink = GameEnum.BlockColor.Pink;

  private Scene playing()
  {
    var scene = new Scene();
    scene.Run( "click play" );
    Said();
    return scene;
  }

  [Fact]
  public void LaunchBuildsTheGridShowsTheBannerAndTheHomePanel()
  {
    var scene = new Scene();
    // The board has 64 guides, 8 by 8, which matches the eight-character rows that Grid reads.
    Assert.Equal( 64, Object.FindObjectsOfType<Guide>().Length );
    Assert.Equal( new Vector3( 245, 350 ), scene.stage.GetGuide( 7, 7 ).cTransform.position );
    Assert.Contains( "ads: banner shown", Said() );
    // The best score is 0 because each test runs with an empty data folder, so no earlier best
    // score is loaded.
    Assert.StartsWith( "panels: home\nhome best: 0\n", scene.Screen() );
  }

  [Fact]
  public void PlayDealsThreeFormsIntoTheSlots()
  {
    var scene = new Scene();
    scene.Run( "click play" );
    Assert.StartsWith( "panels: play\nplay score: 0\nplay best: 0", scene.Screen() );
    Assert.Equal( 3, scene.stage.data.forms.Count );
    Assert.All( Enumerable.Range( 0, 3 ), slot => Assert.NotNull( scene.FormAt( slot ) ) );
    // The two forms left in the pool too: each of the five is centred on its own position.
    var forms = scene.stage.data.forms.Concat( Enumerable.Range( 0, 2 ).Select( i => scene.stage.formProvider.GetBlockForm( scene.stage.blockProvider.GetBlock ) ) );
    // A form counts as centred when its blocks' local positions add up to zero; for example, two
    // blocks at (-a, 0) and (a, 0) sum to Vector3.zero.
    Assert.All( forms, form => Assert.Equal( Vector3.zero, form.blocks.Aggregate( Vector3.zero, ( sum, block ) => sum + block.cTransform.localPosition ) ) );
  }

  [Fact]
  public void DraggedFormSitsOnTheCellsUnderIt()
  {
    var scene = playing();
    // SmallSlot picks a form of two or three blocks, so the loop below checks real offsets and not
    // just the drop cell.
    int slot = SmallSlot( scene );
    var form = scene.FormAt( slot );
    var blocks = form.blocks.ToArray();
    scene.Run( "drag " + slot + " 2 3" );
    for( int i = 0 ; i < blocks.Length ; ++i ) {
      // blockInfos gives each block's cell offset from the drop cell, so block i must sit on guide
      // (2 + offset x, 3 + offset y); Same checks that it is the very block that was dragged.
      Assert.Same( blocks[ i ], scene.stage.GetGuide( 2 + ( int ) form.blockInfos[ i ].x, 3 + ( int ) form.blockInfos[ i ].y ).block );
    }
    Assert.Null( scene.FormAt( slot ) );
    Assert.Contains( "sound: fitToStage", Said() );
  }

  [Fact]
  public void DropOffTheGridOrOnBlocksSendsTheFormBack()
  {
    var scene = playing();
    Put( scene, Sky, 4, 4 );
    int slot = SmallSlot( scene );
    var scale = scene.FormAt( slot ).cTransform.localScale;
    var before = Grid( scene );
    // The four targets are the cell already holding the Sky block, the last cell 7,7, and two
    // cells off the board; each drop is expected to change nothing.
    foreach( var cell in new[] { "4 4", "7 7", "-1 0", "0 8" } ) {
      scene.Run( "drag " + slot + " " + cell );
      Assert.Equal( before, Grid( scene ) );
      // The form that comes back keeps the scale it had while waiting in its slot.
      Assert.Equal( scale, scene.FormAt( slot ).cTransform.localScale );
      Assert.Contains( "sound: failToFit", Said() );
    }
  }

  [Fact]
  public void SquaresOfOneColourClearAndScoreAndANewSetIsDealt()
  {
    var scene = playing();
    // These four Sky blocks make a 2 by 2 square; the small form dropped at 5,5, well away from
    // it, is what triggers the clear.
    Put( scene, Sky, 0, 0, 1, 0, 0, 1, 1, 1 );
    var square = scene.stage.GetGuide( 0, 0 ).block;
    scene.Run( "drag " + SmallSlot( scene ) + " 5 5" );
    Assert.Null( scene.stage.GetGuide( 0, 0 ).block );
    Assert.Null( scene.stage.GetGuide( 1, 1 ).block );
    // The cleared block is also deactivated, not only removed from its guide.
    Assert.False( square.gameObject.activeSelf );
    Assert.Contains( "sound: success1234", Said() );
    Assert.Contains( "play score: 40\nplay best: 40", scene.Screen() );
    Assert.Equal( 40, GameData.instance.bestScore );

    // The other two forms go to 3,3 and 3,6; once all three are used, a fresh set fills every
    // slot.
    foreach( var target in new[] { "3 3", "3 6" } ) {
      scene.Run( "drag " + AnySlot( scene ) + " " + target );
    }
    Assert.Equal( 3, scene.stage.data.forms.Count );
    Assert.All( Enumerable.Range( 0, 3 ), slot => Assert.NotNull( scene.FormAt( slot ) ) );
  }

  [Fact]
  public void SharedCellsOfSquaresScoreOnce()
  {
    var scene = playing();
    // Nine Pink blocks in a 3 by 3 make four overlapping 2 by 2 squares; the expected 80 is below
    // the 160 that four squares at 40 each would give.
    Put( scene, Pink, 0, 0, 1, 0, 2, 0, 0, 1, 1, 1, 2, 1, 0, 2, 1, 2 );
    scene.Run( "drag " + SmallSlot( scene ) + " 5 5" );
    Assert.Equal( 80, GameData.instance.currentScore );
    Assert.Equal( "........", Grid( scene ).Split( '\n' )[ 5 ] );
  }

  [Fact]
  public void WhenNoFormFitsTheGameEndsAndHomeClearsIt()
  {
    var scene = playing();
    // With every free cell filled, the drag fails and no form fits anywhere, which ends the game.
    Fill( scene );
    scene.Run( "drag 0 0 0" );
    Assert.Contains( "ads: interstitial shown", Said() );
    Assert.StartsWith( "panels: play result panel", scene.Screen() );

    scene.Run( "click home" );
    Assert.StartsWith( "panels: home", scene.Screen() );
    // After the result panel, going home takes every block off the board and drops the dealt
    // forms.
    Assert.DoesNotContain( "S", Grid( scene ) );
    Assert.Empty( scene.stage.data.forms );
  }

  [Fact]
  public void PausedFormsCannotBePicked()
  {
    var scene = playing();
    scene.Run( "click pause" );
    Assert.StartsWith( "panels: play pause panel", scene.Screen() );
    // The same drag is tried before and after resuming, so the pause panel is the only difference
    // between the two attempts.
    scene.Run( "drag 0 2 2" );
    Assert.NotNull( scene.FormAt( 0 ) );
    Assert.Null( scene.stage.GetGuide( 2, 2 ).block );

    scene.Run( "click resume" );
    Assert.StartsWith( "panels: play\n", scene.Screen() );
    scene.Run( "drag 0 2 2" );
    Assert.Null( scene.FormAt( 0 ) );
  }

  [Fact]
  public void SoundButtonMutesTheGame()
  {
    var scene = playing();
    scene.Run( "click sound" );
    Assert.Equal( 0, NGUITools.soundVolume );
    Assert.Contains( "sound button: Btn_Sound_Off", scene.Screen() );
    // This drop would otherwise print fitToStage or failToFit; while muted, it prints no sound
    // line at all.
    scene.Run( "drag " + SmallSlot( scene ) + " 0 0" );
    Assert.DoesNotContain( "sound:", Said() );

    scene.Run( "click sound" );
    Assert.Equal( 1, NGUITools.soundVolume );
    Assert.Contains( "sound button: Btn_Sound_On", scene.Screen() );
  }

  [Fact]
  public void HomeFromPauseClearsTheGameAndKeepsTheBest()
  {
    var scene = playing();
    Put( scene, Pink, 0, 0, 1, 0, 0, 1, 1, 1 );
    scene.Run( "drag " + SmallSlot( scene ) + " 5 5" );
    scene.Run( "click pause" );
    scene.Run( "click home" );
    Assert.StartsWith( "panels: home\nhome best: 40\n", scene.Screen() );
    Assert.Equal( 0, GameData.instance.currentScore );
    Assert.DoesNotContain( "S", Grid( scene ) );
    Assert.DoesNotContain( "P", Grid( scene ) );
    Assert.Empty( scene.stage.data.forms );
  }

  [Fact]
  public void RankAsksThePlatformForItsLeaderboard()
  {
    // This is set before the scene is built, so the game runs as on an iPhone; Said() then drops
    // what the earlier clicks printed.
    Application.platform = RuntimePlatform.IPhonePlayer;
    var scene = new Scene();
    scene.Run( "click play" );
    scene.Run( "click pause" );
    scene.Run( "click home" );
    Said();
    scene.Run( "click rank" );
    Assert.Contains( "game center: leaderboard " + Social4GameCenter.Leaderboard + ": ", Said() );
  }

  [Fact]
  public void DebugKeysChangeTheTimeScale()
  {
    var scene = playing();
    scene.Run( "key i" );
    Assert.Contains( "time scale: 1.5", scene.Screen() );
    scene.Run( "key o" );
    scene.Run( "key o" );
    Assert.Equal( 0.5f, Time.timeScale );
    scene.Run( "key p" );
    Assert.Equal( 1f, Time.timeScale );
  }
}

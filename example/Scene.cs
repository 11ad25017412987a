// The engine's part for the game: builds what its scene and prefabs would hold, steps the frames
// at 60 a second of game time, turns typed lines into clicks, drags and keys, and prints the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

/// <summary>
/// Every Run ends in Settle, so Screen is read only once the game has stopped moving or 1200 frames
/// have passed.
/// </summary>
public class Scene : IScene
{
  public const float frame = 1f / 60;
  // Where FsmUnit_GenerateBlocks deals the three forms, in the stage's object space.
  private static readonly float[] slotX = { -190, 0, 190 };
  private const float slotY = -450;

  public Stage stage;
  private Camera camera;
  private GameObject[] panels;
  /// <summary>
  /// Each button object is paired with the handler that click calls directly; no collider or
  /// pointer takes part.
  /// </summary>
  private List<KeyValuePair<GameObject, Action>> buttons = new List<KeyValuePair<GameObject, Action>>();

  public Scene()
  {
    Engine.Reset();
    // GameData first: the panels read its scores when they are enabled.
    new GameObject( "GameData" ).AddComponent<GameData>();
    new GameObject( "SoundManager" ).AddComponent<SoundManager>();
    camera = new GameObject( "Main Camera" ).AddComponent<Camera>();
    // With the camera's 720 × 1280 pixels, a size of 640 gives a half view of 360 × 640 units, so
    // one unit is one pixel and world (0,0) lands at screen (360,640).
    camera.orthographicSize = 640;

    stage = new GameObject( "Stage" ).AddComponent<Stage>();
    stage.maxX = 8;
    stage.maxY = 8;
    stage.guideParent = add<Transform>( "Guides", stage.transform );
    stage.objectParent = add<Transform>( "Objects", stage.transform );
    stage.fitToStage = new AudioClip { name = "fitToStage" };
    stage.failToFit = new AudioClip { name = "failToFit" };
    stage.success1234 = new AudioClip { name = "success1234" };

    stage.originGuide = prefab<Guide>( "Guide", "UI" );
    stage.originGuide.sprite = stage.originGuide.gameObject.AddComponent<UISprite>();
    stage.originGuide.gameObject.AddComponent<BoxCollider2D>().size = GameEnum.offset;

    var block = prefab<Block>( "Block", "Default" );
    block.sprite = block.gameObject.AddComponent<UISprite>();
    block.cAnimation = block.gameObject.AddComponent<Animation>();
    stage.blockProvider = add<BlockProvider>( "BlockProvider", stage.transform );
    stage.blockProvider.originBlock = block;

    stage.formProvider = add<FormProvider>( "FormProvider", stage.transform );
    // Cells as x, y pairs: a single block, a horizontal pair, a vertical pair, an L of three and a
    // 2 × 2 square.
    stage.formProvider.originForms = new List<BlockForm> {
      form( 0, 0 ), form( 0, 0, 1, 0 ), form( 0, 0, 0, 1 ), form( 0, 0, 1, 0, 0, 1 ), form( 0, 0, 1, 0, 0, 1, 1, 1 ) };
    stage.gameInput = new GameObject( "GameInput" ).AddComponent<GameInput>();

    var ui = stage.ui = add<UI>( "UI", null );
    ui.homeUI = add<UIHome>( "home", ui.transform );
    ui.homeUI.bestScore = add<UILabel>( "home best", ui.homeUI.transform );
    button( "play", ui.homeUI.transform, ui.homeUI.BtnPlay );
    button( "rank", ui.homeUI.transform, ui.homeUI.BtnRank );
    button( "shop", ui.homeUI.transform, ui.homeUI.BtnShop );

    var play = ui.playUI = add<UIPlay>( "play", ui.transform );
    play.currentScore = add<UILabel>( "play score", play.transform );
    play.bestScore = add<UILabel>( "play best", play.transform );
    play.btnSound = button( "sound", play.transform, play.BtnSound ).AddComponent<UIButton>();
    button( "pause", play.transform, play.BtnPause );
    play.pause = add<Transform>( "pause panel", play.transform ).gameObject;
    button( "resume", play.pause.transform, play.BtnPlay );
    button( "home", play.pause.transform, play.BtnHome );
    play.result = add<UIResult>( "result panel", play.transform ).gameObject;
    // The result panel starts hidden, so its home button cannot be clicked until the game shows
    // it.
    play.result.SetActive( false );
    button( "home", play.result.transform, play.BtnHome );
    panels = new[] { ui.homeUI.gameObject, play.gameObject, play.pause, play.result };

    // The first Engine.Frame inside Settle is what wakes and starts everything made above.
    Settle();
  }

  private static T add<T>( string name, Transform parent ) where T : Component, new()
  {
    var go = new GameObject( name );
    go.transform.parent = parent;
    // A request for a Transform returns the object's own transform instead of adding a second one.
    return typeof( T ) == typeof( Transform ) ? go.transform as T : go.AddComponent<T>();
  }

  private static T prefab<T>( string name, string layer ) where T : Component, new()
  {
    var go = new GameObject( name, true );
    go.layer = LayerMask.NameToLayer( layer );
    return go.AddComponent<T>();
  }

  /// <summary>A form prefab from its cells' x, y pairs; the first cell is (0,0).</summary>
  private static BlockForm form( params int[] cells )
  {
    var form = prefab<BlockForm>( "Form", "BlockForm" );
    form.blockInfos = new List<Vector2>();
    // Takes an even count of numbers; form(0, 0, 1, 0) gives cells (0,0) and (1,0).
    for( int i = 0 ; i < cells.Length ; i += 2 ) form.blockInfos.Add( new Vector2( cells[ i ], cells[ i + 1 ] ) );
    form.gameObject.AddComponent<BoxCollider2D>();
    form.tweenPos = form.gameObject.AddComponent<TweenPosition>();
    form.tweenScale = form.gameObject.AddComponent<TweenScale>();
    // Instantiate copies enabled, a public field, so dealt forms start with both tweens off: they
    // neither move nor keep Settle busy until played.
    form.tweenPos.enabled = form.tweenScale.enabled = false;
    return form;
  }

  private GameObject button( string name, Transform panel, Action onClick )
  {
    var go = add<Transform>( name, panel ).gameObject;
    buttons.Add( new KeyValuePair<GameObject, Action>( go, onClick ) );
    return go;
  }

  public void Run( string line )
  {
    var words = line.Split( new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries );
    int slot, x, y;
    float seconds;
    KeyCode key;
    if( 2 == words.Length && "click" == words[ 0 ] ) {
      click( words[ 1 ] );
    } else if( 4 == words.Length && "drag" == words[ 0 ] && int.TryParse( words[ 1 ], out slot ) && 0 <= slot && slot < slotX.Length
        && int.TryParse( words[ 2 ], out x ) && int.TryParse( words[ 3 ], out y ) ) {
      drag( slot, x, y );
    } else if( 2 == words.Length && "key" == words[ 0 ] && Enum.TryParse( words[ 1 ].ToUpperInvariant(), out key ) ) {
      Input.PressKey( key );
    } else if( 2 == words.Length && "wait" == words[ 0 ] && float.TryParse( words[ 1 ], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds ) ) {
      for( float end = Time.time + seconds ; Time.time < end && 0 < Time.timeScale ; ) Engine.Frame( frame );
    } else {
      Console.WriteLine( "unknown command: " + line );
    }
    Settle();
  }

  /// <summary>Presses a shown button; one on a hidden panel cannot be reached.</summary>
  private void click( string name )
  {
    // Two buttons are named "home"; Find skips any under a hidden panel and takes the first shown
    // in the order added, so the pause panel's comes before the result panel's.
    var button = buttons.Find( b => b.Key.name == name && b.Key.activeInHierarchy );
    if( null == button.Key ) {
      Console.WriteLine( "no button shown: " + name );
    } else {
      button.Value();
    }
  }

  /// <summary>
  /// Presses on the deal slot, moves the pointer until the held form's first block is over the
  /// cell (x, y) of the grid, or where it would be, and releases.
  /// </summary>
  private void drag( int slot, int x, int y )
  {
    // Looked up before pressing; with the slot empty, held is null, so the pointer is pressed and
    // released at the slot without moving.
    var held = FormAt( slot );
    var pointer = toScreen( stage.objectParent.position + new Vector3( slotX[ slot ], slotY ) );
    Input.SetPointer( pointer, true );
    // Settling after the press lets the game take hold of the form and end any tween before the
    // block's place is read.
    Settle();

    // Cell in world space: for x = 2, y = 1 it is guideParent's position plus (-105, -70).
    var cell = stage.guideParent.position + new Vector3( GameEnum.start.x + x * GameEnum.offset.x, GameEnum.start.y + y * GameEnum.offset.y );
    // Each pass moves the pointer by the screen gap between the cell and the form's first block
    // and runs a frame; the second pass takes up what the first left.
    for( int i = 0 ; null != held && i < 2 ; ++i ) {
      pointer += toScreen( cell ) - toScreen( held.blocks[ 0 ].cTransform.position );
      Input.SetPointer( pointer, true );
      Engine.Frame( frame );
    }
    // Released on the last spot; the Settle in Run runs the frame that sees the button come up.
    Input.SetPointer( pointer, false );
  }

  private Vector3 toScreen( Vector3 world )
  {
    return camera.ViewportToScreenPoint( camera.WorldToViewportPoint( world ) );
  }

  /// <summary>Runs frames until tweens and animations end and the screen stays still for 0.3 s.</summary>
  public void Settle()
  {
    // Up to 1200 frames, 20 s of game time at scale 1; it returns after 0.3 s, about 18 frames, of
    // an unchanged screen with nothing busy. At a time scale of 0, Time.time stays put, so all
    // 1200 run.
    string last = null;
    float stillSince = Time.time;
    for( int frames = 0 ; frames < 1200 ; ++frames ) {
      Engine.Frame( frame );
      var now = Screen();
      if( now != last || busy() ) {
        last = now;
        stillSince = Time.time;
      } else if( 0.3f <= Time.time - stillSince ) {
        return;
      }
    }
  }

  private static bool busy()
  {
    foreach( var tween in UnityEngine.Object.FindObjectsOfType<UITweener>() ) {
      if( tween.enabled ) return true;
    }
    foreach( var animation in UnityEngine.Object.FindObjectsOfType<Animation>() ) {
      if( animation.isPlaying ) return true;
    }
    return false;
  }

  public BlockForm FormAt( int slot )
  {
    // A form counts as in a slot only while its local position is exactly that slot's, so one
    // being dragged or tweened back is in none.
    return stage.data.forms.Find( f => f.cTransform.localPosition == new Vector3( slotX[ slot ], slotY ) );
  }

  public string Screen()
  {
    var screen = new StringBuilder( "panels:" );
    foreach( var panel in panels ) {
      if( panel.activeInHierarchy ) screen.Append( " " + panel.name );
    }
    foreach( var label in UnityEngine.Object.FindObjectsOfType<UILabel>() ) screen.Append( "\n" + label.name + ": " + label.text );
    foreach( var button in UnityEngine.Object.FindObjectsOfType<UIButton>() ) screen.Append( "\n" + button.name + " button: " + button.normalSprite );
    if( 1 != Time.timeScale ) screen.Append( "\ntime scale: " + Time.timeScale );
    // Rows from the top, y = 7 down to 0; each cell is '.' or its colour's first letter, S for Sky
    // or P for Pink.
    for( int y = stage.maxY - 1 ; 0 <= y ; --y ) {
      screen.Append( "\n" );
      for( int x = 0 ; x < stage.maxX ; ++x ) {
        var block = stage.GetGuide( x, y ).block;
        screen.Append( null == block ? '.' : block.color.ToString()[ 0 ] );
      }
    }
    for( int slot = 0 ; slot < slotX.Length ; ++slot ) {
      var form = FormAt( slot );
      screen.Append( "\nslot " + slot + ":" + ( null == form ? " -" : "" ) );
      for( int i = 0 ; null != form && i < form.blocks.Count ; ++i ) {
        screen.Append( " " + form.blockInfos[ i ].x + "," + form.blockInfos[ i ].y + form.blocks[ i ].color.ToString()[ 0 ] );
      }
    }
    return screen.ToString();
  }
}

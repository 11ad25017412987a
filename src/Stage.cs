/*
 * Owns the grid and the state machine that runs a game. Start creates every state unit, builds a
 * maxX by maxY array of cloned guides, and either resumes saved blocks through Restart or shows
 * the home UI. ChangeState only records the request. Update applies it on the next frame by
 * calling OnFocusOut on the old unit and OnFocusIn on the new one, then forwards OnUpdate to the
 * current unit each frame, as the touch handlers do for touch events.
 */
using System.Collections.Generic;
using UnityEngine;

public class Stage : BaseBehaviour
{
  public int maxX;
  public int maxY;

  public Guide originGuide;
  public Transform objectParent;
  public Transform guideParent;

  public AudioClip fitToStage;
  public AudioClip failToFit;
  public AudioClip success1234;

  public StageData data { get; protected set; }

  public SocialRectangle social;
  public BlockProvider blockProvider;
  public FormProvider formProvider;
  public UI ui;
  public GameInput gameInput;

  private Guide[,] guides;

  private Dictionary<GameEnum.StageFsmType, FsmUnit> units = new Dictionary<GameEnum.StageFsmType, FsmUnit>();
  private GameEnum.StageFsmType nextFsm;
  private FsmUnit currentFsmUnit;

  private void Start()
  {
    Application.targetFrameRate = 60;

    GameData.instance.stage = this;

    data = new StageData();

    gameInput._updater.receiver.receiverGO = gameObject;

    // Picks the social component by platform; other platforms get the base SocialRectangle.
    switch( Application.platform ) {
      case RuntimePlatform.IPhonePlayer:
        social = gameObject.AddComponent<Social4GameCenter>();
        break;

      case RuntimePlatform.Android:
        social = gameObject.AddComponent<Social4PlayGame>();
        break;

      default:
        social = gameObject.AddComponent<SocialRectangle>();
        break;
    }

    addState( GameEnum.StageFsmType.GenerateBlocks, new FsmUnit_GenerateBlocks( this ) );
    addState( GameEnum.StageFsmType.Check, new FsmUnit_Check( this ) );
    addState( GameEnum.StageFsmType.Play, new FsmUnit_Play( this ) );
    addState( GameEnum.StageFsmType.Result, new FsmUnit_Result( this ) );
    addState( GameEnum.StageFsmType.Start, new FsmUnit_Start( this ) );
    addState( GameEnum.StageFsmType.Restart, new FsmUnit_Restart( this ) );

    buildStage();

    // No state is active until something calls ChangeState, such as Restart below or the home Play
    // button.
    nextFsm = GameEnum.StageFsmType.None;

    ui.homeUI.stage = this;
    ui.playUI.stage = this;

    Ads.instance.PrepareBanner();
    Ads.instance.ShowBanner();

    if( 0 < GameData.instance.infors.Count ) {
      ui.ActiveHomeUI( false );
      ui.ActivePlayUI( true );
      ChangeState( GameEnum.StageFsmType.Restart );
    } else {
      ui.ActiveHomeUI( true );
      ui.ActivePlayUI( false );
    }
  }

  private void Update()
  {
    if( GameEnum.StageFsmType.None != nextFsm ) {
      if( null != currentFsmUnit ) {
        currentFsmUnit.OnFocusOut();
      }

      // A unit's OnFocusIn may call ChangeState itself, as Check does; because nextFsm was reset
      // first, that request survives and is applied on the following frame.
      if( true == units.TryGetValue( nextFsm, out currentFsmUnit ) ) {
        nextFsm = GameEnum.StageFsmType.None;
        currentFsmUnit.OnFocusIn();
      }
    }

    if( null != currentFsmUnit ) {
      currentFsmUnit.OnUpdate();
    }
  }

  private void addState( GameEnum.StageFsmType type, FsmUnit unit )
  {
    // Each unit is initialised once here; registering the same type twice makes Dictionary.Add
    // throw.
    unit.OnInit();
    units.Add( type, unit );
  }

  /// <summary>
  /// Releases the blocks of pending forms before the forms themselves, then empties every grid
  /// cell; the score is zeroed too, so report it before calling this.
  /// </summary>
  public void Clear()
  {
    for( int i = 0 ; i < data.forms.Count ; ++i ) {
      for( int j = 0 ; j < data.forms[ i ].blocks.Count ; ++j ) {
        var block = data.forms[ i ].blocks[ j ];
        blockProvider.ReleaseBlock( block );
      }

      formProvider.ReleaseBlockForm( data.forms[ i ] );
    }

    for( int y = 0 ; y < maxY ; ++y ) {
      for( int x = 0 ; x < maxX ; ++x ) {
        var guide = GetGuide( x, y );
        if( null != guide && null != guide.block ) {
          blockProvider.ReleaseBlock( guide.block );
          guide.block = null;
        }
      }
    }

    GameData.instance.currentScore = 0;
    data.forms.Clear();
  }

  public void ChangeState( GameEnum.StageFsmType type )
  {
    nextFsm = type;
  }

  /// <summary>
  /// Returns null outside 0..maxX-1 and 0..maxY-1, which callers use as the edge test when probing
  /// neighbours or form offsets.
  /// </summary>
  public Guide GetGuide( int x, int y )
  {
    if( 0 > x || maxX <= x ) return null;
    if( 0 > y || maxY <= y ) return null;

    return guides[ x, y ];
  }

  private void buildStage()
  {
    guides = new Guide[ maxX, maxY ];
    for( int y = 0 ; y < maxY ; ++y ) {
      for( int x = 0 ; x < maxX ; ++x ) {
        var guide = Instantiate<Guide>( originGuide );
        guide.name = "Guide " + x.ToString() + " x " + y.ToString();
        guide.x = x;
        guide.y = y;
        guide.cTransform.parent = guideParent;
        guide.cTransform.localScale = Vector3.one;
        guide.cTransform.localPosition = new Vector3(
            GameEnum.start.x + x * GameEnum.offset.x,
            GameEnum.start.y + y * GameEnum.offset.y );
        // Lower rows get higher depth: with maxY 8, row 0 gets 8 and row 7 gets 1, and a block on
        // a cell gets one more.
        guide.depth = maxY - y;

        guides[ x, y ] = guide;
      }
    }
  }

  /// <summary>
  /// Touch callbacks are dropped until the first state has been entered.
  /// </summary>
  private void OnTouchDown( Vector2 pos )
  {
    if( null != currentFsmUnit ) {
      currentFsmUnit.OnTouchDown( pos );
    }
  }

  private void OnTouchUp( Vector2 pos )
  {
    if( null != currentFsmUnit ) {
      currentFsmUnit.OnTouchUp( pos );
    }
  }

  private void OnTouchMove( Vector2 pos )
  {
    if( null != currentFsmUnit ) {
      currentFsmUnit.OnTouchMove( pos );
    }
  }

  private void OnTouchHold( Vector2 pos )
  {
    if( null != currentFsmUnit ) {
      currentFsmUnit.OnTouchHold( pos );
    }
  }
}

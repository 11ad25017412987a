/*
 * Handles dragging a form onto the grid. On entry it checks whether any pending form fits anywhere
 * and ends the game if none does. A touch picks a form, lifts it and makes it follow the finger.
 * On release, the grid cell under the form's first block is the anchor for a fit test. The form
 * then either snaps there, hands its blocks to the cells and moves to Check, or slides back and
 * re-enters Play. selectedForm, selectedGuides and the saved position and scale carry state from
 * the touch callbacks into the tween callbacks.
 */
using System.Collections.Generic;
using UnityEngine;

public class FsmUnit_Play : FsmUnit
{
  private const int additionalDepth = 500;

  private int touchGuideLayer;
  private int touchBlockFormLayer;

  private BlockForm selectedForm;
  private Vector3 selectedFormPos;
  private Vector3 selectedFormScale;

  private Guide selectedGuide;
  private List<Guide> selectedGuides;

  private Vector3 popupOffset;
  private Vector3 popupOffsetLocalToWorld;

  public FsmUnit_Play( Stage _stage ) : base( _stage ) { }

  public override void OnInit()
  {
    touchGuideLayer    = LayerMask.NameToLayer( "UI" );
    touchBlockFormLayer = LayerMask.NameToLayer( "BlockForm" );
    popupOffset = new Vector3( 0, 150, 0 );
    // The 150-unit lift is converted to world space once here, so OnTouchMove can add it to world
    // positions.
    popupOffsetLocalToWorld = stage.cTransform.localToWorldMatrix * popupOffset;

    selectedGuides = new List<Guide>();
  }

  public override void OnFocusIn()
  {
    selectedForm = null;
    selectedFormPos = Vector3.zero;
    selectedFormScale = Vector3.zero;

    selectedGuide = null;
    selectedGuides.Clear();

    bool isCanFit = false;

    for( int i = 0 ; i < stage.data.forms.Count ; ++i ) {
      // Only whether some form fits matters; the guides found are discarded afterwards.
      if( tryFitInStage( stage.data.forms[ i ], ref selectedGuides ) ) {
        isCanFit = true;
        break;
      }
    }

    if( false == isCanFit ) {
      stage.ChangeState( GameEnum.StageFsmType.Result );
    }

    selectedGuides.Clear();
  }

  public override void OnFocusOut()
  {

  }

  public override void OnUpdate()
  {

  }

  public override void OnTouchDown( Vector2 pos )
  {
    // New touches are ignored while a form is held or still tweening, because selectedForm is
    // cleared only in the tween callbacks.
    if( null != selectedForm ) return;

    selectedForm = Picker.Pick<BlockForm>( ref pos, touchBlockFormLayer );
    if( null != selectedForm ) {
      Vector3 touchingPos = stage.cTransform.worldToLocalMatrix * Camera.main.ViewportToWorldPoint( Camera.main.ScreenToViewportPoint( pos ) );
      var offsetedTouchingPos = touchingPos + popupOffset;

      selectedFormPos = selectedForm.cTransform.localPosition;
      selectedFormScale = selectedForm.cTransform.localScale;
      selectedForm.AddDepth( additionalDepth );

      selectedForm.PlayTweenScale( selectedForm.cTransform.localScale, Vector3.one, 0.1f, delegate { return; } );
      selectedForm.PlayTweenPos(
          selectedFormPos, offsetedTouchingPos,
          0.1f, delegate { return; } );
    }
  }

  public override void OnTouchUp( Vector2 pos )
  {
    if( null != selectedForm ) {
      // The fit is tested from the first block's screen position rather than the touch point, and
      // the guide found there becomes the anchor that blockInfos offsets are added to.
      Vector2 blockPos = Camera.main.WorldToViewportPoint( selectedForm.blocks[ 0 ].cTransform.position );
      blockPos = Camera.main.ViewportToScreenPoint( blockPos );
      selectedGuide = Picker.Pick<Guide>( ref blockPos, touchGuideLayer );
      if( null != selectedGuide && tryFit( selectedGuide.x, selectedGuide.y, selectedForm, ref selectedGuides ) ) {
        Vector3 fromPos   = stage.cTransform.worldToLocalMatrix * selectedForm.blocks[ 0 ].cTransform.position;
        Vector3 toPos     = stage.cTransform.worldToLocalMatrix * selectedGuide.cTransform.position;

        // Both ends are shifted by the form's offset; the target also sits 5 units above the
        // guide, the same lift Restart gives placed blocks.
        fromPos += selectedForm.offset;
        toPos += selectedForm.offset + new Vector3( 0, 5, 0 );

        selectedForm.PlayTweenPos( fromPos, toPos, 0.1f, finishedBlockFormFitToStage );
      } else {
        selectedForm.PlayTweenScale( selectedForm.cTransform.localScale, selectedFormScale, 0.1f, delegate { return; } );
        selectedForm.PlayTweenPos(
            selectedForm.cTransform.localPosition, selectedFormPos,
            0.1f, finishedBlockFormComeback );
      }
    }
  }

  public override void OnTouchMove( Vector2 pos )
  {
    if( null == selectedForm ) return;
    Vector3 viewportPos = Camera.main.ScreenToViewportPoint( pos );
    Vector3 worldPos    = Camera.main.ViewportToWorldPoint( viewportPos );
    worldPos.z = 0;
    selectedForm.cTransform.position = worldPos + popupOffsetLocalToWorld;
  }

  private void finishedBlockFormFitToStage()
  {
    for( int i = 0 ; i < selectedForm.blockInfos.Count ; ++i ) {
      // Pairs blocks[i] with the guide tryFit found for blockInfos[i], so both lists must share
      // order and count; each block is reparented out of the form before the form is released.
      var guide = selectedGuides[ i ];

      guide.block = selectedForm.blocks[ i ];
      guide.block.cTransform.parent = stage.objectParent;
    }

    stage.data.forms.Remove( selectedForm );
    stage.formProvider.ReleaseBlockForm( selectedForm );

    selectedForm = null;
    selectedFormPos = Vector3.zero;
    selectedGuide = null;
    selectedGuides.Clear();

    stage.ChangeState( GameEnum.StageFsmType.Check );
  }

  private void finishedBlockFormComeback()
  {
    selectedForm = null;
    selectedFormPos = Vector3.zero;
    selectedGuide = null;
    selectedGuides.Clear();

    SoundManager.instance.PlaySFX( stage.failToFit, 1f, 1f );

    // Re-entering Play runs OnFocusIn again, so a failed drop also repeats the game-over check.
    stage.ChangeState( GameEnum.StageFsmType.Play );
  }

  private bool tryFitInStage( BlockForm form, ref List<Guide> guides )
  {
    for( int y = 0 ; y < stage.maxY ; ++y ) {
      for( int x = 0 ; x < stage.maxX ; ++x ) {
        if( tryFit( x, y, form, ref guides ) ) return true;
      }
    }

    return false;
  }

  /// <summary>
  /// Tests the anchor plus each block offset: offsets (0,0) and (1,0) at anchor (3,5) need cells
  /// (3,5) and (4,5) inside the grid and empty. On success guides holds those cells in blockInfos
  /// order; on failure it is left empty.
  /// </summary>
  private bool tryFit( int x, int y, BlockForm form, ref List<Guide> guides )
  {
    guides.Clear();

    bool canFit = true;
    for( int i = 0 ; i < form.blockInfos.Count ; ++i ) {
      var info = form.blockInfos[ i ];
      var guide = stage.GetGuide( x + ( int ) info.x, y + ( int ) info.y );
      if( null == guide ) {
        canFit = false;
        break;
      }

      if( null != guide.block ) {
        canFit = false;
        break;
      }

      guides.Add( guide );
    }

    if( false == canFit ) {
      guides.Clear();
    }

    return canFit;
  }
}

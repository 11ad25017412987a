/*
 * Clears finished squares after a form is placed. Every cell is tested as the top-left corner of a
 * 2x2 square, and squares whose four blocks share one colour are collected, released and scored at
 * 10 points per cell. A sound is chosen by the cleared count and the UI score is refreshed. The
 * state then moves to GenerateBlocks when no forms are left to place, otherwise back to Play.
 */
using System.Collections.Generic;

public class FsmUnit_Check : FsmUnit
{
  private List<Guide> aboutToClear;
  private List<Guide> clearX;
  private List<Guide> clearY;

  public FsmUnit_Check( Stage _stage ) : base( _stage )
  {
    aboutToClear = new List<Guide>();
    clearX = new List<Guide>();
    clearY = new List<Guide>();
  }

  public override void OnFocusIn()
  {
    aboutToClear.Clear();
    clearX.Clear();
    clearY.Clear();

    checkBlocks();

    if( 0 == stage.data.forms.Count ) {
      stage.ChangeState( GameEnum.StageFsmType.GenerateBlocks );
    } else {
      stage.ChangeState( GameEnum.StageFsmType.Play );
    }
  }

  private void checkBlocks()
  {
    for( int y = 0 ; y < stage.maxY ; ++y ) {
      for( int x = 0 ; x < stage.maxX ; ++x ) {
        check( stage.GetGuide( x, y ) );
      }
    }

    // Each cell appears here once, so overlapping squares score once per cell: a 2x3 patch of one
    // colour forms two squares that share two cells, giving 6 cells and 60 points.
    for( int i = 0 ; i < aboutToClear.Count ; ++i ) {
      var guide = aboutToClear[ i ];
      stage.blockProvider.ReleaseBlock( guide.block );
      guide.block = null;

      GameData.instance.currentScore += 10;
    }

    // With no square cleared the count is 0, so the placement sound still plays.
    if( 4 <= aboutToClear.Count ) {
      SoundManager.instance.PlaySFX( stage.success1234, 1f, 1f );
    } else {
      SoundManager.instance.PlaySFX( stage.fitToStage, 1f, 1f );
    }

    stage.ui.OnScoring();
    aboutToClear.Clear();
  }

  private void check( Guide standard )
  {
    Guide g1 = stage.GetGuide( standard.x + 1, standard.y );
    Guide g2 = stage.GetGuide( standard.x + 1, standard.y + 1 );
    Guide g3 = stage.GetGuide( standard.x, standard.y + 1 );

    if( null == standard || null == standard.block ) return;
    if( null == g1 || null == g1.block ) return;
    if( null == g2 || null == g2.block ) return;
    if( null == g3 || null == g3.block ) return;

    if( standard.block.color == g1.block.color &&
        standard.block.color == g2.block.color &&
        standard.block.color == g3.block.color ) {
      if( !aboutToClear.Contains( standard ) ) aboutToClear.Add( standard );
      if( !aboutToClear.Contains( g1 ) ) aboutToClear.Add( g1 );
      if( !aboutToClear.Contains( g2 ) ) aboutToClear.Add( g2 );
      if( !aboutToClear.Contains( g3 ) ) aboutToClear.Add( g3 );
    }
  }
}

/*
 * Deals three new block forms. On entry a repeating 0.2 second timer creates one form per tick and
 * adds it to the stage's form list. Each form slides, with a tween duration of 1, from 820 units
 * right of its target into one of three fixed slots. Play starts only after all three slides
 * report completion.
 */
using System.Collections.Generic;
using UnityEngine;

public class FsmUnit_GenerateBlocks : FsmUnit
{
  private List<Vector3> targetPos;
  private Vector3 offset;

  private int tweenPosCount;
  private int tweenPosMoveEndCount;

  private Timer timer;

  public FsmUnit_GenerateBlocks( Stage _stage ) : base( _stage ) { }

  public override void OnInit()
  {
    timer = new Timer();

    targetPos = new List<Vector3>();
    targetPos.Add( new Vector3( -190, -450, 0 ) );
    targetPos.Add( new Vector3( 0, -450, 0 ) );
    targetPos.Add( new Vector3( 190, -450, 0 ) );

    offset = new Vector3( 820, 0, 0 );
  }

  public override void OnFocusIn()
  {
    tweenPosCount = 0;
    tweenPosMoveEndCount = 0;

    timer.StartRepeat( 0.2f, generateForms );
  }

  public override void OnUpdate()
  {
    timer.OnUpdate();
  }

  private void generateForms()
  {
    BlockForm form = stage.formProvider.GetBlockForm( stage.blockProvider.GetBlock );
    form.cTransform.parent = stage.objectParent;
    form.cTransform.localScale = Vector3.one * 0.6f;
    form.cTransform.localPosition = Vector3.zero;

    var target       = targetPos[ tweenPosCount++ ];
    var initPosition = target + offset;

    stage.data.forms.Add( form );
    form.PlayTweenPos( initPosition, target, 1, finishedTweenPos );

    // Stopping after the third tick keeps tweenPosCount within the three targets.
    if( 3 == tweenPosCount ) {
      timer.Stop();
    }
  }

  private void finishedTweenPos()
  {
    ++tweenPosMoveEndCount;

    if( 3 == tweenPosMoveEndCount ) {
      stage.ChangeState( GameEnum.StageFsmType.Play );
    }
  }
}

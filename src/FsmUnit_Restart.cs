/*
 * Resumes a saved game. After preparing an ad and signing in, it puts a block of each saved colour
 * onto the saved grid cell, 5 units above that cell. It then refreshes the score display and deals
 * new forms.
 */
using UnityEngine;

public class FsmUnit_Restart : FsmUnit
{
  public FsmUnit_Restart( Stage _stage ) : base( _stage ) { }

  public override void OnFocusIn()
  {
    Ads.instance.PrepareInterstitial();
    stage.social.SignIn();

    rebuild();
    stage.ui.OnScoring();
    stage.ChangeState( GameEnum.StageFsmType.GenerateBlocks );
  }

  private void rebuild()
  {
    for( int i = 0 ; i < GameData.instance.infors.Count ; ++i ) {
      var infor = GameData.instance.infors[ i ];
      var guide = stage.GetGuide( infor.x, infor.y );
      Block block = stage.blockProvider.GetBlock( infor.color );

      guide.block = block;
      guide.block.cTransform.parent = stage.objectParent;
      guide.block.cTransform.localScale = Vector3.one;
      guide.block.cTransform.localPosition = guide.cTransform.localPosition + new Vector3( 0, 5, 0 );
    }
  }
}

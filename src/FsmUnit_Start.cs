/*
 * Begins a fresh game by clearing the grid, pending forms and score, switching to the play UI and
 * then dealing forms.
 */
using UnityEngine;

public class FsmUnit_Start : FsmUnit
{
  public FsmUnit_Start( Stage _stage ) : base( _stage ) { }

  public override void OnFocusIn()
  {
    Ads.instance.PrepareInterstitial();
    stage.social.SignIn();

    stage.Clear();

    GameData.instance.currentScore = 0;
    stage.ui.OnScoring();
    stage.ui.GamePlay();
    stage.ChangeState( GameEnum.StageFsmType.GenerateBlocks );
  }
}

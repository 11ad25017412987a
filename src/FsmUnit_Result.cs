/// <summary>
/// Ends a game: shows an interstitial ad, submits the current score to the social service and opens
/// the result panel.
/// </summary>
public class FsmUnit_Result : FsmUnit
{
  public FsmUnit_Result( Stage _stage ) : base( _stage ) { }
  public override void OnFocusIn()
  {
    Ads.instance.ShowInterstitial();
    stage.social.SetScore( GameData.instance.currentScore );
    stage.social.ReportScore( GameData.instance.currentScore );
    stage.ui.GameResult();
  }
}

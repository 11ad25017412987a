/// <summary>
/// Switches between the home and play panels and sends score refreshes to both; the result view
/// keeps the play panel active and also opens its result panel.
/// </summary>
public class UI : BaseUIBehaviour
{
  public UIHome homeUI;
  public UIPlay playUI;

  public void ActiveHomeUI( bool active )
  {
    homeUI.gameObject.SetActive( active );
  }

  public void ActivePlayUI( bool active )
  {
    playUI.gameObject.SetActive( active );
  }

  public void GameHome()
  {
    ActiveHomeUI( true );
    ActivePlayUI( false );
  }

  public void GamePlay()
  {
    ActiveHomeUI( false );
    ActivePlayUI( true );
  }

  public void GameResult()
  {
    ActiveHomeUI( false );
    ActivePlayUI( true );
    playUI.ShowResult();
  }

  public void OnScoring()
  {
    homeUI.OnScoring();
    playUI.OnScoring();
  }
}

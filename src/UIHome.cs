/*
 * Home panel: shows the best score whenever enabled, starts a new game through the Start state and
 * opens the leaderboard.
 */
using UnityEngine;

public class UIHome : BaseBehaviour
{
  public UILabel bestScore;
  public Stage stage { get; set; }

  private void OnEnable()
  {
    OnScoring();
  }

  public void BtnPlay()
  {
    stage.ChangeState( GameEnum.StageFsmType.Start );
  }

  public void BtnRank()
  {
    stage.social.ShowLeaderBoard();
  }

  public void BtnShop()
  {

  }

  public void OnScoring()
  {
    bestScore.text = GameData.instance.bestScore.ToString();
  }
}

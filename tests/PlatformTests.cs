using GooglePlayGames;
using UnityEngine;
using UnityEngine.SocialPlatforms.GameCenter;
using Xunit;

/// <summary>Android and iPhone: touch input, Google Play Games and Game Center through their stand-ins.</summary>
public class PlatformTests : SceneTest
{
  private static void endGame( Scene scene, int score )
  {
    // The score is set before the board fills, so the game that ends reports exactly this value.
    GameData.instance.currentScore = score;
    Fill( scene );
    scene.Run( "drag " + AnySlot( scene ) + " 0 0" );
    Assert.StartsWith( "panels: play result panel", scene.Screen() );
  }

  [Fact]
  public void AndroidTouchDragPlacesAFormAndTheScoreReachesTheLeaderboard()
  {
    Application.platform = RuntimePlatform.Android;
    var scene = new Scene();
    // On Android the input updater is the mobile, touch-driven one.
    Assert.IsType<GameInput_Mobile>( scene.stage.gameInput._updater );
    scene.Run( "click play" );
    int slot = SmallSlot( scene );
    var block = scene.FormAt( slot ).blocks[ 0 ];
    scene.Run( "drag " + slot + " 2 2" );
    Assert.Same( block, scene.stage.GetGuide( 2, 2 ).block );

    endGame( scene, 1230 );
    Assert.Contains( 1230L, PlayGamesPlatform.Instance.leaderboards[ Social4PlayGame.LeaderboardID ] );
  }

  [Fact]
  public void IPhoneScoreCompletesItsAchievementsAndReachesTheLeaderboard()
  {
    Application.platform = RuntimePlatform.IPhonePlayer;
    var scene = new Scene();
    scene.Run( "click play" );
    Assert.Equal( 0, GameCenterPlatform.achievements[ Social4GameCenter.Achievement10000 ] );

    endGame( scene, 2500 );
    // A score of 2500 meets the 1000 and 2000 targets, which read 100, but not 3000, which stays
    // at 0 instead of a partial value such as 83.
    Assert.Equal( 100, GameCenterPlatform.achievements[ Social4GameCenter.Achievement1000 ] );
    Assert.Equal( 100, GameCenterPlatform.achievements[ Social4GameCenter.Achievement2000 ] );
    Assert.Equal( 0, GameCenterPlatform.achievements[ Social4GameCenter.Achievement3000 ] );
    Assert.Contains( 2500L, GameCenterPlatform.leaderboards[ Social4GameCenter.Leaderboard ] );
  }

  [Fact]
  public void AnAchievementIsReportedOnceAtOrAboveItsTarget()
  {
    var achievement = new Social4GameCenter.AchievementScore( "test", 1000 );
    int reports = 0;
    // 999 is below the 1000 target, so nothing is reported; 1000 reports once and 5000 adds no
    // second report.
    achievement.Report( 999, success => ++reports );
    Assert.Equal( 0, reports );
    achievement.Report( 1000, success => ++reports );
    achievement.Report( 5000, success => ++reports );
    Assert.Equal( 1, reports );
  }
}

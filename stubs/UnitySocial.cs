// Stand-in for Unity's social API and the Game Center sign-in service (namespaces UnityEngine,
// UnityEngine.SocialPlatforms and UnityEngine.SocialPlatforms.GameCenter). The local player is
// signed in at once; achievements and scores are kept in memory for the run.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;

namespace UnityEngine
{
  public static class Social
  {
    private static ISocialPlatform active;

    /// <summary>Game Center's platform until another is set, as on an iPhone.</summary>
    public static ISocialPlatform Active
    {
      get { return active ?? ( active = new GameCenterPlatform() ); }
      set { active = value; }
    }

    public static void ReportProgress( string achievementID, double progress, Action<bool> callback )
    {
      Active.ReportProgress( achievementID, progress, callback );
    }
  }
}

namespace UnityEngine.SocialPlatforms
{
  public interface ILocalUser
  {
    bool authenticated { get; }
  }

  public interface ISocialPlatform
  {
    ILocalUser localUser { get; }
    void Authenticate( ILocalUser user, Action<bool> callback );
    void ReportProgress( string achievementID, double progress, Action<bool> callback );
    void ReportScore( long score, string board, Action<bool> callback );
    void ShowAchievementsUI();
    void ShowLeaderboardUI();
  }
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
  public class GameCenterPlatform : ISocialPlatform
  {
    private class LocalUser : ILocalUser
    {
      public bool authenticated { get; set; }
    }

    public static Dictionary<string, double> achievements = new Dictionary<string, double>();
    public static Dictionary<string, List<long>> leaderboards = new Dictionary<string, List<long>>();
    private LocalUser user = new LocalUser();

    public ILocalUser localUser { get { return user; } }

    public void Authenticate( ILocalUser player, Action<bool> callback )
    {
      ( ( LocalUser ) player ).authenticated = true;
      Debug.Log( "game center: local player signed in" );
      callback( true );
    }

    public void ReportProgress( string achievementID, double progress, Action<bool> callback )
    {
      if( user.authenticated ) {
        // As on the service, progress never goes back.
        double reached;
        achievements.TryGetValue( achievementID, out reached );
        achievements[ achievementID ] = Math.Max( reached, progress );
        Debug.Log( "game center: achievement " + achievementID + " at " + progress + "%" );
      }
      callback( user.authenticated );
    }

    public void ReportScore( long score, string board, Action<bool> callback )
    {
      if( user.authenticated ) {
        if( !leaderboards.ContainsKey( board ) ) leaderboards[ board ] = new List<long>();
        leaderboards[ board ].Add( score );
        Debug.Log( "game center: score " + score + " to " + board );
      }
      callback( user.authenticated );
    }

    /// <summary>
    /// This stub opens no view and only logs each achievement kept during this run with its highest
    /// progress, where Game Center shows its own achievements screen; ShowLeaderboardUI below
    /// likewise only logs each board's scores.
    /// </summary>
    public void ShowAchievementsUI()
    {
      foreach( var pair in achievements ) Debug.Log( "game center: achievement " + pair.Key + " at " + pair.Value + "%" );
    }

    public void ShowLeaderboardUI()
    {
      foreach( var pair in leaderboards ) Debug.Log( "game center: leaderboard " + pair.Key + ": " + string.Join( ", ", pair.Value ) );
    }

    public static void ResetAllAchievements( Action<bool> callback )
    {
      achievements.Clear();
      // This stub empties the in-memory map and calls back with true at once, whereas Game Center
      // resets the player's achievements on its server.
      callback( true );
    }
  }
}

// Stand-in for the Google Play Games sign-in service (namespaces GooglePlayGames and
// GooglePlayGames.BasicApi). The local player is signed in at once; scores are kept in memory
// for the run, under the leaderboard id that AddIdMapping gives.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GooglePlayGames.BasicApi { }

namespace GooglePlayGames
{
  public class PlayGamesPlatform
  {
    private static PlayGamesPlatform instance;
    public static bool DebugLogEnabled;

    private bool authenticated;
    private Dictionary<string, string> ids = new Dictionary<string, string>();
    public Dictionary<string, List<long>> leaderboards = new Dictionary<string, List<long>>();

    public static PlayGamesPlatform Instance { get { return instance ?? ( instance = new PlayGamesPlatform() ); } }

    public static PlayGamesPlatform Activate()
    {
      log( "activated" );
      return Instance;
    }

    private static void log( string message )
    {
      if( DebugLogEnabled ) Debug.Log( "play games: " + message );
    }

    /// <summary>
    /// Always succeeds at once and ignores silent; the real Authenticate signs in through Google
    /// Play Games and can call back with false.
    /// </summary>
    public void Authenticate( Action<bool> callback, bool silent )
    {
      authenticated = true;
      log( "local player signed in" );
      callback( true );
    }

    public bool IsAuthenticated() { return authenticated; }

    public void AddIdMapping( string fromId, string toId ) { ids[ fromId ] = toId; }

    public void ReportScore( long score, string board, Action<bool> callback )
    {
      string id;
      if( !ids.TryGetValue( board, out id ) ) id = board;
      if( authenticated ) {
        if( !leaderboards.ContainsKey( id ) ) leaderboards[ id ] = new List<long>();
        leaderboards[ id ].Add( score );
        log( "score " + score + " to " + id );
      }
      callback( authenticated );
    }

    public void ShowLeaderboardUI()
    {
      foreach( var pair in leaderboards ) Debug.Log( "play games: leaderboard " + pair.Key + ": " + string.Join( ", ", pair.Value ) );
    }

    public void ShowAchievementsUI() { Debug.Log( "play games: no achievements" ); }
  }
}

// The start: does the engine's part for the game, one typed command a line, and prints the
// screen after each. --platform Android or IPhonePlayer runs it as on that device.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Program
{
  public static void Main( string[] args )
  {
    var rest = new List<string>( args );
    int at = rest.IndexOf( "--platform" );
    if( 0 <= at && at + 1 < rest.Count ) {
      Application.platform = ( RuntimePlatform ) Enum.Parse( typeof( RuntimePlatform ), rest[ at + 1 ] );
      rest.RemoveRange( at, 2 );
    }

    var scene = new Scene();
    Console.WriteLine( scene.Screen() );

    for( string line ; null != ( line = Console.ReadLine() ) ; ) {
      Console.WriteLine( "> " + line );
      scene.Run( line );
      Console.WriteLine( scene.Screen() );
    }
    Engine.Broadcast( "OnApplicationQuit" );
  }
}

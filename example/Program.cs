// The start: does the engine's part for the game (or, with "inventory", for NGUI's inventory
// example), one typed command a line, and prints the screen after each.
using System;
using System.Collections.Generic;
using UnityEngine;

public interface IScene
{
  void Run( string line );
  string Screen();
}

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

    IScene scene;
    if( 0 < rest.Count && "inventory" == rest[ 0 ] ) {
      scene = new InventoryScene( rest.GetRange( 1, rest.Count - 1 ).ConvertAll( int.Parse ).ToArray() );
    } else {
      scene = new Scene();
    }
    Console.WriteLine( scene.Screen() );

    for( string line ; null != ( line = Console.ReadLine() ) ; ) {
      Console.WriteLine( "> " + line );
      scene.Run( line );
      Console.WriteLine( scene.Screen() );
    }
    Engine.Broadcast( "OnApplicationQuit" );
  }
}

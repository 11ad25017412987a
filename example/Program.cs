// The start: does the engine's part for the game, one typed command a line, and prints the
// screen after each.
using System;
using UnityEngine;

public static class Program
{
  public static void Main( string[] args )
  {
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

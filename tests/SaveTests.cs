using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>SaveLoader's save file, written and read back.</summary>
public class SaveTests
{
  [Fact]
  public void SaveThenLoadGivesBackBothScoresAndTheBoard()
  {
    Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
    Engine.Reset();
    new GameObject( "GameData" ).AddComponent<GameData>();
    Engine.Frame( 0 );
    var data = GameData.instance;
    data.currentScore = 70;
    data.currentScore = 30;
    data.infors.Add( new GameData.BlockInfo( 1, 2, GameEnum.BlockColor.Sky ) );
    data.infors.Add( new GameData.BlockInfo( 7, 0, GameEnum.BlockColor.Pink ) );
    SaveLoader.Save();

    data.bestScore = data.currentScore = 0;
    data.infors.Clear();
    SaveLoader.Load();
    Assert.Equal( 70, data.bestScore );
    Assert.Equal( 30, data.currentScore );
    Assert.Equal( new[] { "1,2,Sky", "7,0,Pink" }, data.infors.Select( i => i.x + "," + i.y + "," + i.color ) );
    Directory.Delete( Application.persistentDataPath, true );
  }
}

/*
 * Holds the forms dealt to the player and not yet placed.
 */
using System.Collections.Generic;

public class StageData
{
  public List<BlockForm> forms = new List<BlockForm>();
}

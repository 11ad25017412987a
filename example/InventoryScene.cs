// The engine's part for NGUI's inventory example: an item database, a character whose EquipItems
// equips the given item IDs, a button with EquipRandomItem and a UIEquipmentSlot for each slot.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class InventoryScene : IScene
{
  public InvEquipment equipment;
  public List<UIEquipmentSlot> slots = new List<UIEquipmentSlot>();
  private GameObject random;

  /// <summary>
  /// Engine.Reset drops every object of an earlier scene. Nothing made here is woken until the
  /// closing Engine.Frame, the first frame since the reset, which wakes the root objects in the
  /// order they were made (database, character, random, slots) and then starts and updates them.
  /// </summary>
  public InventoryScene( int[] itemIDs )
  {
    Engine.Reset();
    var database = new GameObject( "Item Database" ).AddComponent<InvDatabase>();
    database.items.Add( new InvBaseItem { id = 1, name = "Sword", slot = InvBaseItem.Slot.Weapon, minItemLevel = 1, maxItemLevel = 10 } );
    database.items.Add( new InvBaseItem { id = 2, name = "Axe", slot = InvBaseItem.Slot.Weapon, minItemLevel = 5, maxItemLevel = 15 } );
    database.items.Add( new InvBaseItem { id = 3, name = "Buckler", slot = InvBaseItem.Slot.Shield, minItemLevel = 1, maxItemLevel = 8 } );
    database.items.Add( new InvBaseItem { id = 4, name = "Mail", slot = InvBaseItem.Slot.Body, minItemLevel = 10, maxItemLevel = 20 } );
    database.items.Add( new InvBaseItem { id = 5, name = "Helm", slot = InvBaseItem.Slot.Head, minItemLevel = 3, maxItemLevel = 12 } );
    database.items.Add( new InvBaseItem { id = 6, name = "Boots", slot = InvBaseItem.Slot.Feet, minItemLevel = 2, maxItemLevel = 6 } );

    var character = new GameObject( "Character" );
    equipment = character.AddComponent<InvEquipment>();
    character.AddComponent<EquipItems>().itemIDs = itemIDs;

    random = new GameObject( "random" );
    random.AddComponent<EquipRandomItem>().equipment = equipment;

    // One slot object for each Slot value but None, so five, each named by its value ("Weapon" to
    // "Feet"); Run looks them up by that name ignoring case, so "click feet" reaches Feet.
    foreach( InvBaseItem.Slot slot in Enum.GetValues( typeof( InvBaseItem.Slot ) ) ) {
      if( InvBaseItem.Slot.None == slot ) continue;
      var ui = new GameObject( slot.ToString() ).AddComponent<UIEquipmentSlot>();
      ui.equipment = equipment;
      ui.slot = slot;
      // The label sits on the slot's own object; Screen prints its text.
      ui.label = ui.gameObject.AddComponent<UILabel>();
      slots.Add( ui );
    }
    Engine.Frame( Scene.frame );
  }

  /// <summary>click random, or click and a slot's name.</summary>
  public void Run( string line )
  {
    var words = line.Split( new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries );
    // Only a two-word line starting with "click" is taken: "random" gives the button object, any
    // other word gives the slot whose name matches, and anything else gives null.
    var target = 2 == words.Length && "click" == words[ 0 ] ? 
        ( "random" == words[ 1 ] ? random : slots.Find( s => s.name.Equals( words[ 1 ], StringComparison.OrdinalIgnoreCase ) )?.gameObject ) : null;
    if( null == target ) {
      Console.WriteLine( "unknown command: " + line );
    } else {
      // SendMessage calls OnClick, private or not, on each component of that object that has it.
      target.SendMessage( "OnClick" );
    }
    // A frame runs after every line, a refused one too, so Updates can refresh the labels before
    // Screen reads them.
    Engine.Frame( Scene.frame );
  }

  public string Screen()
  {
    var screen = new StringBuilder();
    foreach( var slot in slots ) screen.Append( slot.name + ": " + slot.label.text + "\n" );
    return screen.Append( "in hand: " + ( UIItemSlot.itemInHand == null ? "-" : UIItemSlot.itemInHand.ToString() ) ).ToString();
  }
}

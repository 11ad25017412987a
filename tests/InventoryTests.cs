/*
 * Checks the inventory example scripts on an InventoryScene built from a list of item IDs to
 * equip. Unknown IDs only log a warning, known ones fill their own equipment slot, and slot labels
 * show the item's text. Clicking slots moves an item through UIItemSlot.itemInHand, a single
 * static holder shared by every slot.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>NGUI's inventory example scripts, through the example's inventory scene.</summary>
public class InventoryTests : SceneTest
{
  [Fact]
  public void EquipItemsEquipsKnownIDsAndWarnsOfOthers()
  {
    // ID 99 matches no item, so only two slots are filled out of the three IDs given.
    var scene = new InventoryScene( new[] { 1, 99, 4 } );
    Assert.Contains( "warning: Can't resolve the item ID of 99", Said() );
    var sword = scene.equipment.GetItem( InvBaseItem.Slot.Weapon );
    Assert.Equal( "Sword", sword.baseItem.name );
    // The level is only checked to lie between 1 and 10, so the test does not rely on how the
    // level is chosen.
    Assert.InRange( sword.itemLevel, 1, 10 );
    Assert.Equal( "Mail", scene.equipment.GetItem( InvBaseItem.Slot.Body ).baseItem.name );
    Assert.StartsWith( "Weapon: " + sword + "\nShield: -\nBody: Mail (", scene.Screen() );
    // No EquipItems component remains in the scene once the equipping is done.
    Assert.Empty( Object.FindObjectsOfType<EquipItems>() );
  }

  [Fact]
  public void ARandomItemLandsInItsOwnSlot()
  {
    var scene = new InventoryScene( new int[ 0 ] );
    scene.Run( "click random" );
    var filled = scene.slots.Where( s => null != scene.equipment.GetItem( s.slot ) ).ToList();
    Assert.Single( filled );
    Assert.Equal( filled[ 0 ].slot, scene.equipment.GetItem( filled[ 0 ].slot ).baseItem.slot );
    Assert.Equal( scene.equipment.GetItem( filled[ 0 ].slot ).ToString(), filled[ 0 ].label.text );
  }

  [Fact]
  public void ASlotClickSwapsWithTheItemInHand()
  {
    var scene = new InventoryScene( new[] { 1 } );
    var sword = scene.equipment.GetItem( InvBaseItem.Slot.Weapon );
    scene.Run( "click weapon" );
    // Clicking the weapon slot lifts the sword into the shared hand; the shield slot does not take
    // it, and a second click on the weapon slot puts it back.
    Assert.Same( sword, UIItemSlot.itemInHand );
    Assert.Null( scene.equipment.GetItem( InvBaseItem.Slot.Weapon ) );

    scene.Run( "click shield" );
    Assert.Same( sword, UIItemSlot.itemInHand );
    Assert.Null( scene.equipment.GetItem( InvBaseItem.Slot.Shield ) );

    scene.Run( "click weapon" );
    Assert.Null( UIItemSlot.itemInHand );
    Assert.Same( sword, scene.equipment.GetItem( InvBaseItem.Slot.Weapon ) );
  }
}

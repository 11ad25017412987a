using UnityEngine;

/// <summary>
/// Simple example script of how an equipment slot can be hooked up to the inventory system.
/// Equipment slots by default don't allow items to be taken out of them, and only allow
/// items that match the equipment slot type (for example, only a "Feet" item can go into a "Feet" slot).
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Equipment Slot")]
public class UIEquipmentSlot : UIItemSlot
{
	public InvEquipment equipment;
	public InvBaseItem.Slot slot;

	/// <summary>
	/// With no equipment the slot shows nothing, and Replace hands the offered item straight back.
	/// </summary>
	protected override InvGameItem observedItem { get { return (equipment != null) ? equipment.GetItem(slot) : null; } }

	protected override InvGameItem Replace (InvGameItem item) { return (equipment != null) ? equipment.Replace(slot, item) : item; }
}

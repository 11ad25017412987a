using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Attach this script to any game object in order to equip a random item when clicked.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	void OnClick ()
	{
		if (equipment == null) return;
		// Only the first database is drawn from, and an empty list equips nothing.
		List<InvBaseItem> items = InvDatabase.list[0].items;
		if (items.Count == 0) return;

		const int max = 12;
		int index = Random.Range(0, items.Count);
		InvBaseItem bi = items[index];
		// The list index is passed where EquipItems passes the item ID.
		InvGameItem ga = new InvGameItem(index, bi);
		ga.quality = (InvGameItem.Quality)Random.Range(0, max);
		ga.itemLevel = NGUITools.RandomRange(bi.minItemLevel, bi.maxItemLevel);
		equipment.Equip(ga);
	}
}

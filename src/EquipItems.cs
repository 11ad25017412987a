using UnityEngine;

/// <summary>
/// This class is used to attach items to this GameObject by dynamically creating it -- instead of defining items within
/// the inspector. Similar class could be used to add RPG items to your monster when it's spawned.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	public int[] itemIDs;

	void Start ()
	{
		if (itemIDs != null && itemIDs.Length > 0)
		{
			InvEquipment eq = GetComponent<InvEquipment>();
			if (eq == null) eq = gameObject.AddComponent<InvEquipment>();

			const int max = 12;

			for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
			{
				int id = itemIDs[i];
				InvBaseItem baseItem = InvDatabase.FindByID(id);

				if (baseItem != null)
				{
					InvGameItem item = new InvGameItem(id, baseItem);
					// The int overload of Random.Range excludes max, so quality is 0 to 11.
					item.quality = (InvGameItem.Quality)Random.Range(0, max);
					item.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);
					eq.Equip(item);
				}
				else
				{
					Debug.LogWarning("Can't resolve the item ID of " + id);
				}
			}
		}
		// This removes only this component, so it runs once; the InvEquipment found or added
		// stays.
		Destroy(this);
	}
}

/*
 * Equips starting items once: each ID in itemIDs that InvDatabase resolves becomes an InvGameItem
 * with a random quality and level, equipped through this GameObject's InvEquipment, which is added
 * if missing. Unresolved IDs only log a warning. The component destroys itself afterwards, even
 * when itemIDs is null or empty.
 */
using UnityEngine;

/// <summary>
/// Starts the game by equipping the desired items onto yourself.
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

			int maxRank = 12;

			for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
			{
				int id = itemIDs[i];
				InvBaseItem template = InvDatabase.FindByID(id);

				if (template != null)
				{
					InvGameItem item = new InvGameItem(id, template);
					// The int overload of Random.Range excludes its max, so the cast receives a
					// value from 0 to 11.
					item.quality = (InvGameItem.Quality)Random.Range(0, maxRank);
					item.itemLevel = NGUITools.RandomRange(template.minItemLevel, template.maxItemLevel);
					eq.Equip(item);
				}
				else Debug.LogWarning("Can't resolve the item ID of " + id);
			}
		}

		Destroy(this);
	}
}

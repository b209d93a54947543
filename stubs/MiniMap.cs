// Small working replacement for the minimap asset: a map that follows its target, flashes its hit
// overlay, and puts an icon, an instance of its item prefab "Item[Button]", for each map item.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class bl_MiniMap : MonoBehaviour
{
	public GameObject Target;
	public float Height = 100f;
	public GameObject ItemPrefab;
	/// <summary>True while the hit overlay shows.</summary>
	public bool hitEffect;
	internal List<bl_MiniMapItem> items = new List<bl_MiniMapItem>();

	void Awake()
	{
		ItemPrefab = new GameObject("Item[Button]");
		ItemPrefab.SetActive(false);
	}

	public void ChangeTarget(GameObject target) => Target = target;

	public void DoHitEffect()
	{
		hitEffect = true;
		Invoke("EndHitEffect", 0.5f);
	}

	void EndHitEffect() => hitEffect = false;

	public GameObject CreateNewItem(bl_MMItemInfo info)
	{
		GameObject item = new GameObject("MapItem");
		item.transform.position = info.Position;
		item.AddComponent<bl_MiniMapItem>();
		return item;
	}

	// The map looks down on its target; a disabled item's icon hides.
	void LateUpdate()
	{
		if (Target != null)
			transform.position = new Vector3(Target.transform.position.x, Height, Target.transform.position.z);
		foreach (bl_MiniMapItem item in items.Where(i => !i.Live))
			item.icon.SetActive(false);
	}
}

public class bl_MiniMapItem : MonoBehaviour
{
	public GameObject icon;

	void Start()
	{
		bl_MiniMap map = PlayerLoop.Behaviours().OfType<bl_MiniMap>().First(m => m.Live);
		icon = (GameObject)Instantiate(map.ItemPrefab, transform.position, Quaternion.identity);
		icon.SetActive(true);
		icon.transform.parent = map.transform;
		map.items.Add(this);
	}
}

public class bl_MMItemInfo
{
	public Vector3 Position;
	public bl_MMItemInfo(Vector3 position) { Position = position; }
}

public class bl_MMExampleManager : MonoBehaviour
{
	public bl_MiniMap[] AllMaps;
	public bl_MiniMap GetActiveMiniMap => AllMaps.FirstOrDefault(m => m.gameObject.activeInHierarchy);
}

/*
 * Lets a user test a minimap: H triggers its hit effect, and a left click adds a minimap item
 * where a ray from the mouse hits a collider.
 */
using UnityEngine;
using UnityEngine.UI;

public class bl_CreateItemExample : MonoBehaviour
{
    bl_MMExampleManager exampler;
    bl_MiniMap MiniMap;

    void Start()
    {
        exampler = GetComponent<bl_MMExampleManager>();
        // The minimap is fetched only once. If the manager has none, Update returns early on every
        // frame.
        MiniMap = exampler.GetActiveMiniMap;
    }

    void Update()
    {
        if (MiniMap == null)
            return;

        if (Input.GetKeyDown(KeyCode.H))
        {
            MiniMap.DoHitEffect();
        }
        if (Input.GetMouseButtonDown(0))
        {
            CreateItem();
        }
    }

    void CreateItem()
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        // A click that hits no collider creates nothing.
        if (Physics.Raycast(ray, out hit))
        {
            Debug.DrawLine(ray.origin, hit.point, Color.red);
            bl_MMItemInfo Info = new bl_MMItemInfo(hit.point);
            MiniMap.CreateNewItem(Info);
        }
    }
}

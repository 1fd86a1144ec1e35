using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// A scrolling row of items, one per data index: first the items the prefab already holds under
/// content, in their order, then new ones made from the prefab named goItemPrefabName; each is
/// placed and then handed to onInitializeItem. Init again reuses them and hides those left over.
/// </summary>
[DisallowMultipleComponent]
public class UIWarpContent : MonoBehaviour
{
    public delegate void OnInitializeItem(GameObject go, int dataIndex);
    public OnInitializeItem onInitializeItem;

    public string goItemPrefabName;
    public ScrollRect scrollRect;
    public RectTransform content;
    public float cellWidth;
    public float cellWidthSpace;

    List<UIWarpContentItem> items = new List<UIWarpContentItem>();

    public void Init(int dataCount)
    {
        // Other fields may point at the items placed in the prefab, so items are kept, not destroyed.
        for (int i = items.Count; i < content.childCount; i++)
            items.Add(content.GetChild(i).gameObject.AddComponent<UIWarpContentItem>());
        for (int i = dataCount; i < items.Count; i++)
            items[i].gameObject.SetActive(false);
        for (int i = 0; i < dataCount; i++)
        {
            if (items.Count <= i)
            {
                Transform tran = ResourceManager.GetInstance().GetInstanceByName<Transform>(goItemPrefabName, ResourceType.UIItem);
                tran.SetParent(content, false);
                tran.localScale = Vector3.one;
                // Named by index, so that each item has its own path.
                tran.gameObject.name = goItemPrefabName + i;
                items.Add(tran.gameObject.AddComponent<UIWarpContentItem>());
            }
            // A reused item may have been hidden by its screen (a bought pack), so it is shown again.
            items[i].gameObject.SetActive(true);
            items[i].WarpContent = this;
            items[i].Index = i;
        }
        content.sizeDelta = new Vector2(dataCount * (cellWidth + cellWidthSpace), content.sizeDelta.y);
    }

    public Vector3 getLocalPositionByIndex(int index)
    {
        return new Vector3(index * (cellWidth + cellWidthSpace), 0, 0);
    }
}

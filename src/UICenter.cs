using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// UI中心：按UICtrlType创建、显示、隐藏界面。每个UICanvasType一个画布根节点，主场景视图绘制在它们之下
/// </summary>
public class UICenter : MonoBehaviour
{
    public static UICenter instance;

    /// <summary>
    /// 主场景根节点：主界面的餐厅和对战视图挂在这里
    /// </summary>
    public Transform tranMainGameRoot;

    private Dictionary<UICanvasType, Transform> canvasRoots = new Dictionary<UICanvasType, Transform>();
    private Dictionary<UICtrlType, UICtrlBase> uiDic = new Dictionary<UICtrlType, UICtrlBase>();

    void Awake()
    {
        instance = this;
        // The world view draws in this root canvas; each layer is a nested canvas sorted above it
        // in enum order (Bottom, Cover, Top).
        gameObject.AddComponent<Canvas>();
        tranMainGameRoot = CreateRoot("MainGameRoot");
        foreach (UICanvasType type in System.Enum.GetValues(typeof(UICanvasType)))
        {
            RectTransform root = CreateRoot(type.ToString());
            Canvas canvas = root.gameObject.AddComponent<Canvas>();
            canvas.overrideSorting = true;
            canvas.sortingOrder = (int)type + 1;
            canvasRoots.Add(type, root);
        }
    }

    private RectTransform CreateRoot(string rootName)
    {
        RectTransform root = (RectTransform)new GameObject(rootName, typeof(RectTransform)).transform;
        root.SetParent(transform, false);
        root.anchorMin = Vector2.zero;
        root.anchorMax = Vector2.one;
        root.sizeDelta = Vector2.zero;
        return root;
    }

    /// <summary>
    /// Shows the panel without data; data left from an earlier showing is dropped.
    /// </summary>
    public void ShowUI(UICtrlType type)
    {
        ShowUIWithData(type, null);
    }

    /// <summary>
    /// Creates the panel on first show (InitUI runs once), then sets the data and calls OnShow,
    /// also when it is already shown.
    /// </summary>
    public void ShowUIWithData(UICtrlType type, UIDataBase data)
    {
        UICtrlBase ui = GetUI(type);
        if (ui == null)
        {
            ui = ResourceManager.GetInstance().GetInstanceByName<UICtrlBase>(type.ToString(), ResourceType.UIView);
            if (ui == null)
            {
                Debug.LogError("can not create ui : " + type);
                return;
            }
            uiDic[type] = ui;
            ui.InitUI();
        }
        ui.thisUIData = data;
        ui.OnShow();
    }

    public void HideUI(UICtrlType type)
    {
        UICtrlBase ui = GetUI(type);
        if (ui != null && ui.isShow)
        {
            ui.OnHide();
        }
    }

    /// <summary>
    /// Null when the panel was never created; does not create it.
    /// </summary>
    public UICtrlBase GetUI(UICtrlType type)
    {
        UICtrlBase ui;
        uiDic.TryGetValue(type, out ui);
        return ui;
    }

    public T GetUI<T>(UICtrlType type) where T : UICtrlBase
    {
        return GetUI(type) as T;
    }

    internal Transform GetCanvasRoot(UICanvasType type)
    {
        return canvasRoots[type];
    }

    internal void RemoveUI(UICtrlType type)
    {
        uiDic.Remove(type);
    }
}

using UnityEngine;

/// <summary>
/// 资源管理：按ResourceType从Resources下同名目录实例化预制体，按SpriteType加载图片
/// </summary>
public class ResourceManager : SingleInstance<ResourceManager>
{
    /// <summary>
    /// Instantiates the prefab "name" from the Resources folder of the type (UIView, UIItem or
    /// MainGame) and returns its T component; null when the prefab or the component is missing.
    /// </summary>
    public T GetInstanceByName<T>(string name, ResourceType type) where T : Component
    {
        GameObject prefab = Resources.Load<GameObject>(type + "/" + name);
        if (prefab == null)
        {
            Debug.LogWarning("can not find prefab : " + type + "/" + name);
            return null;
        }
        GameObject go = Object.Instantiate(prefab);
        go.name = name;
        T component = go.GetComponent<T>();
        if (component == null)
        {
            Debug.LogWarning("prefab " + name + " has no " + typeof(T).Name);
            Object.Destroy(go);
            return null;
        }
        return component;
    }

    public Sprite GetSprite(string name, SpriteType type = SpriteType.Common)
    {
        return Resources.Load<Sprite>("Sprite/" + type + "/" + name);
    }
}

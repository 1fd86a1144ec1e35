/*
 * Abstract MonoBehaviour base whose subclasses must accept an untyped data object.
 */
using UnityEngine;

public abstract class BaseWindow : MonoBehaviour {

    //子类实现此方法播入数据
    public abstract void Init(object data);


}

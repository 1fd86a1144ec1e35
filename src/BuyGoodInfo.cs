using UnityEngine;

/// <summary>
/// Accessed through SingleInstance; Start and Update are empty, so it does nothing per frame.
/// </summary>
public class BuyGoodInfo : SingleInstance<BuyGoodInfo> {

    // Use this for initialization
    void Start () {
    
    }
    
    // Update is called once per frame
    void Update () {
    
    }
}

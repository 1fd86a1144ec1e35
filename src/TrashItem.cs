/*
 * A component whose Start and Update methods are empty; it holds no state.
 */
using UnityEngine;

public class TrashItem : MonoBehaviour
{
	void Start ()
    {
    }
	
	void Update ()
    {
	
	}
}

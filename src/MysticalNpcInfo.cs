/*
 * Persisted show time for the mystical NPC, starting at DateTime.MinValue through new DateTime().
 */
using System;
using UnityEngine;

public class MysticalNpcInfo : LocalDataBase
{
    public DateTime mysticalNpcShowTime = new DateTime();
}

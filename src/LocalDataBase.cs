/*
 * Empty common base for persisted data classes, so LocalFileManager.SaveLocalData can accept any
 * of them.
 */
using UnityEngine;

public class LocalDataBase
{
    public LocalDataBase()
    {
    }
}

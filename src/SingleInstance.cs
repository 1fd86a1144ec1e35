/*
 * Builds one shared T lazily on the first GetInstance and runs its OnInstance hook; ClearInstance
 * forgets it, so the next call builds another.
 */
using System;

public class SingleInstance<T>:Single
where T:Single
{
    private static T instance;

    public static T GetInstance()
    {
        if (instance == null)
        {
            instance = Activator.CreateInstance<T>();
            instance.OnInstance();
        }
        return instance;
    }

    public void ClearInstance()
    {
        instance = null;
    }

}

public class Single
{
    public virtual void OnInstance()
    {
    }
}

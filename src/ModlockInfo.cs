/*
 * Persisted list of ints held in showUnlockModId.
 */
using System.Collections.Generic;

public class ModlockInfo : LocalDataBase
{
    public List<int> showUnlockModId = new List<int>();
}

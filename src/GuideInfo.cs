/*
 * Persisted novice guide index plus a list of ints for special guides.
 */
using System.Collections.Generic;

public class GuideInfo : LocalDataBase
{
    public int noviceGuideIndex;
    public List<int> specialGuide = new List<int>();

}

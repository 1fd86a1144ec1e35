/// <summary>
/// Persisted audio switches for music and sound, both false in a new instance.
/// </summary>
public class SetInfo : LocalDataBase
{
    public bool bgmIsPlay;
    public bool soundIsPlay;
}

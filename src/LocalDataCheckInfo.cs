/// <summary>
/// Persisted check record whose checkVersion starts at 1 in every new instance.
/// </summary>
public class LocalDataCheckInfo : LocalDataBase
{
    public int checkVersion = 1;
}

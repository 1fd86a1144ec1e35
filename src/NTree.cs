/// <summary>
/// Declares an empty generic class with no members or behavior.
/// </summary>
class NTree<T>
{
}

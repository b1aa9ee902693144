/// <summary>
/// Array helpers.
/// </summary>
public static class ArrayUtils
{
    /// <summary>
    /// -1 when the value is not in the array.
    /// </summary>
    public static int IndexOf<T>(T[] array, T value)
    {
        return System.Array.IndexOf(array, value);
    }
}

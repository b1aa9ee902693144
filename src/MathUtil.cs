/// <summary>
/// Random numbers from the engine's generator.
/// </summary>
public static class MathUtil
{
    /// <summary>
    /// Both bounds included.
    /// </summary>
    public static int random(int min, int max)
    {
        return UnityEngine.Random.Range(min, max + 1);
    }

    public static float random(float min, float max)
    {
        return UnityEngine.Random.Range(min, max);
    }
}

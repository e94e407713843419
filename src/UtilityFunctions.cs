public class UtilityFunctions
{
    /// <summary>
    /// Maps value linearly from the range fromMin..fromMax to toMin..toMax.
    /// </summary>
    public static float scale(float fromMin, float fromMax, float toMin, float toMax, float value)
    {
        return toMin + (value - fromMin) * (toMax - toMin) / (fromMax - fromMin);
    }
}

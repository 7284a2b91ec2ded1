public class Conversions 
{
    /// <summary>
    /// Multiply to convert. For example, 10 m/s times 1.94 gives 19.4 knots.
    /// </summary>
    public static float MetersPerSecondToKnots = 1.94f; //< m/s to knot
    public static float MetersToFeet = 3.28f;           //< meters to feet
}

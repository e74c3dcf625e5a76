using UnityEngine;

public static class VectorExtensions
{
    /// <summary>
    /// The vector with only its y.
    /// </summary>
    public static Vector3 Y(Vector3 vector)
    {
        return new Vector3(0, vector.y, 0);
    }

    /// <summary>
    /// The vector moved by a random offset of up to radius on x and on z.
    /// </summary>
    public static Vector3 RandomizeXZ(this Vector3 vector, float radius)
    {
        return vector + new Vector3(Random.Range(-radius, radius), 0, Random.Range(-radius, radius));
    }
}

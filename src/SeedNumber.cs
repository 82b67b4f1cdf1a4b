using UnityEngine;

/// <summary>
/// Holds the seed's index, 0 to 42, that picks its seed, stem and flower textures.
/// </summary>
public class SeedNumber : MonoBehaviour
{
    public int seedNumber;
}

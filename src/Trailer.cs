using UnityEngine;

/// <summary>
/// Marks the truck's trailer.
/// </summary>
public class Trailer : MonoBehaviour {
}

using UnityEngine;

/// <summary>
/// Carried by each enemy prefab: its level and its index in the level's enemy list.
/// </summary>
public class Enemy : MonoBehaviour
{
    public int level;
    public int index;
}

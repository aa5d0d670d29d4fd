using UnityEngine;

/// <summary>
/// Layouts of a four-point energy group, used when replacing group prefabs.
/// </summary>
public enum GroupCombination { Double1, Double2, White, Black }

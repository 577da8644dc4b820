using UnityEngine;

/// <summary>
/// Marks a field the inspector shows but does not let edit.
/// </summary>
public class ReadOnlyAttribute : PropertyAttribute
{
}

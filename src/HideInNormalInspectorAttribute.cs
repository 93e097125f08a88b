/*
 * Marker PropertyAttribute with no members of its own, for tagging serialized fields.
 */
using UnityEngine;

public class HideInNormalInspectorAttribute : PropertyAttribute
{

}

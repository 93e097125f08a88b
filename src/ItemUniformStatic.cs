/*
 * Adds a uniform material on top of the shared item definition fields.
 */
using UnityEngine;

public class ItemUniformStatic : ItemStatic
{
	public Material uniformMat;
}

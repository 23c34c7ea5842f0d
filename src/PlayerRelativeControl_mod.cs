/*
 * Holds only a rotation speed pair, 50 and 25 by default, and no behaviour.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerRelativeControl_mod : MonoBehaviour
{
	public Vector2 rotationSpeed = new Vector2(50f, 25f);
}

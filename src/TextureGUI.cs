/*
 * A texture with its screen offset, which SwitchGUI and TimerGUI extend.
 */
using System;
using UnityEngine;

[Serializable]
public class TextureGUI
{
	public Texture texture;

	public Vector2 offset;
}

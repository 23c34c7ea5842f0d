using System;
using UnityEngine;

/// <summary>
/// Shows one of its textures: down() the first, up() the second.
/// </summary>
[Serializable]
public class SwitchGUI : TextureGUI
{
	public Texture[] textures;

	private int current;

	public virtual void changeTexture(int index)
	{
		this.current = index;
		this.texture = this.textures[index];
	}

	public virtual void nextTexture()
	{
		this.changeTexture((this.current + 1) % this.textures.Length);
	}

	public virtual void down()
	{
		this.changeTexture(0);
	}

	public virtual void up()
	{
		this.changeTexture(1);
	}
}

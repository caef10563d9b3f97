/*
 * Stores front, side and back shield sprites. Each of the three OnSet methods raises
 * OnShieldSpriteChange with the matching sprite, and until SetShieldSprites runs, the sprite it
 * raises is null.
 */
using System;
using UnityEngine;

public class ShieldAutomation : MonoBehaviour
{
	private Sprite shieldSpriteFront;
	private Sprite shieldSpriteSide;
	private Sprite shieldSpriteBack;

	public event Action<Sprite> OnShieldSpriteChange;
	public void SetShieldSprites(Sprite shieldSpriteFront, Sprite shieldSpriteSide, Sprite shieldSpriteBack)
	{
		this.shieldSpriteFront = shieldSpriteFront;
		this.shieldSpriteSide = shieldSpriteSide;
		this.shieldSpriteBack = shieldSpriteBack;
	}
    public void OnSetShieldSpriteFront()
    {
		OnShieldSpriteChange?.Invoke(shieldSpriteFront);
	}

	public void OnSetShieldSpriteSide()
	{
		OnShieldSpriteChange?.Invoke(shieldSpriteSide);
	}

	public void OnSetShieldSpriteBack()
	{
		OnShieldSpriteChange?.Invoke(shieldSpriteBack);
	}
}

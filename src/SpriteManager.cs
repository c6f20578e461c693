/*
 * One shared holder, built on the first read of Instance, of a grayscale material and of blank
 * named sprites for menu buttons, currency icons, lights and trophies; it also picks the sprite
 * for a button colour or a trophy tier.
 */
using UnityEngine;

/// <summary>
/// The menu's shared sprites and materials, made once on first use: blank placeholders named
/// after what they show.
/// </summary>
public class SpriteManager
{
	static SpriteManager instance;

	public static SpriteManager Instance
	{
		get
		{
			if(instance == null)
			{
				instance = new SpriteManager();
			}
			return instance;
		}
	}

	public Material grayscaleMaterial = new Material((Shader)null) { name = "Grayscale" };

	public Sprite menuButtonLongGray = Make("ButtonLongGray");
	public Sprite menuButtonLongGreen = Make("ButtonLongGreen");
	public Sprite menuButtonLongYellow = Make("ButtonLongYellow");
	public Sprite menuGoldDark = Make("GoldDark");
	public Sprite menuGoldLight = Make("GoldLight");
	public Sprite menuVipDark = Make("VipDark");
	public Sprite menuVipLight = Make("VipLight");
	public Sprite menuLightGreen = Make("LightGreen");
	public Sprite menuLightOrange = Make("LightOrange");
	public Sprite menuLightRed = Make("LightRed");

	public Sprite trophyNone = Make("TrophyNone");
	public Sprite trophyGold = Make("TrophyGold");
	public Sprite trophySilver = Make("TrophySilver");
	public Sprite trophyBronze = Make("TrophyBronze");

	/// <summary>
	/// Each sprite is a new empty Sprite with only its name set.
	/// </summary>
	static Sprite Make(string name)
	{
		return new Sprite { name = name };
	}

	public Sprite GetLongButton(MenuButtonColor color)
	{
		// Yellow gives the yellow button; any other colour gives the green one.
		return color == MenuButtonColor.Yellow ? menuButtonLongYellow : menuButtonLongGreen;
	}

	public Sprite GetTrophyIcon(GoalTrophy trophy)
	{
		switch(trophy)
		{
			case GoalTrophy.Gold:
				return trophyGold;
			case GoalTrophy.Silver:
				return trophySilver;
			case GoalTrophy.Bronze:
				return trophyBronze;
		}
		// Any trophy value not listed above gives trophyNone.
		return trophyNone;
	}
}

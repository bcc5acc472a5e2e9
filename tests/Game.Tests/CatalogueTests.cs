/*
 * Loads the main menu scene and reads the catalogue components off its databases object. The tests
 * check that lookups hand back independent objects, that unknown ids raise KeyNotFoundException,
 * that icon lookups fall back to a default, and that the leveling and reward rules return fixed
 * values.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Job 25: the catalogues on the scene's "_SCENE_Databases" object, and the rules beside them.
public class CatalogueTests : GameTest
{
	[Fact]
	public void DatabasesReturnCopiesAndThrowOnUnknownIds()
	{
		Start("000_MainMenu");
		GameObject db = Find("_SCENE_Databases");
		var ships = db.GetComponent<DatabaseShips>();
		var weapons = db.GetComponent<DatabaseWeapons>();
		var shields = db.GetComponent<DatabaseShields>();
		var engines = db.GetComponent<DatabaseEngines>();
		var modules = db.GetComponent<DatabaseModules>();

		// Each returned entry is changed here and fetched again below. Getting the original values
		// back shows that the catalogue keeps its own data apart from what callers receive.
		ships.GetShip(1).shipName = "x";
		weapons.GetWeapon(0).weaponName = "x";
		shields.GetShield(0).shieldName = "x";
		engines.GetEngine(0).maxVelocity = -1f;
		modules.GetModule(1).moduleName = "x";
		Assert.Equal("Firefly", ships.GetShip(1).shipName);
		Assert.Equal("Rookie Laser", weapons.GetWeapon(0).weaponName);
		Assert.Equal("Rookie Shield", shields.GetShield(0).shieldName);
		Assert.Equal(30f, engines.GetEngine(0).maxVelocity);
		Assert.Equal("Shield Boost", modules.GetModule(1).moduleName);

		Assert.Throws<KeyNotFoundException>(() => ships.GetShip(99));
		Assert.Throws<KeyNotFoundException>(() => weapons.GetWeapon(99));
		Assert.Throws<KeyNotFoundException>(() => shields.GetShield(99));
		Assert.Throws<KeyNotFoundException>(() => engines.GetEngine(99));
		Assert.Throws<KeyNotFoundException>(() => modules.GetModule(99));
	}

	[Fact]
	public void IconsFallBackToTheDefault()
	{
		Start("000_MainMenu");
		var icons = Find("_SCENE_Databases").GetComponent<DatabaseIcons>();
		// The list holds one real sprite and one null slot, so the four lookups below cover a hit,
		// a null entry, an index past the end and a category with no list.
		Sprite weapon = new Sprite { name = "w" };
		icons.weaponIcons = new List<Sprite> { weapon, null };
		Assert.Same(weapon, icons.GetIcon("Weapon", 0));
		Assert.Same(icons.defaultIcon, icons.GetIcon("Weapon", 1));
		Assert.Same(icons.defaultIcon, icons.GetIcon("Weapon", 2));
		Assert.Same(icons.defaultIcon, icons.GetIcon("Hull", 0));
	}

	[Fact]
	public void LevelingCurveAndRewards()
	{
		Assert.Equal(137, new Leveling().ExperienceNeeded(0));
		Assert.Equal(185, new Leveling().ExperienceNeeded(1));
		var rewards = new ItemRewards();
		Assert.Equal(1, rewards.GetReward(2, 2));
		Assert.Equal(1, rewards.GetReward(0, 10));
		Assert.Equal(0, rewards.GetReward(1, 1));
		Assert.Equal(0, rewards.GetReward(1, 11));
		Assert.Equal(0, rewards.GetReward(3, 5));
	}
}

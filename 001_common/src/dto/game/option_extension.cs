using System.Collections.Generic;

using GDS_ClientDefine;

namespace common.dto.game
{
	/// <summary>
	/// The option points a user brings into a game (character, dice, star cards), as user_info
	/// carries them; a missing option counts 0.
	/// </summary>
	public static class option_extension
	{
		public static int GetOptionValue(Dictionary<GDE_Option, int> options, GDE_Option key)
		{
			int value;
			return (options != null && options.TryGetValue(key, out value)) ? value : 0;
		}

		public static int GetStarCardOptionValue(Dictionary<GDE_StarCardOption, int> options, GDE_StarCardOption key)
		{
			int value;
			return (options != null && options.TryGetValue(key, out value)) ? value : 0;
		}

		// A character's option grows evenly from its Base at level 1 to its Max at the last account level.
		public static void SetFromCharacter(Dictionary<GDE_Option, int> options, GDS_CharacterAbility ability, int lv)
		{
			add_scaled(options, ability.Base, ability.Max, lv - 1, GameDB.instance.GetAccountMaxLevel() - 1);
		}

		// A star card's option grows evenly from its Base at the first grade to its Max at the last.
		public static void SetFromStarCard(Dictionary<GDE_StarCardOption, int> options, GDS_StarCardAbility ability, GDE_StarCardGrade grade)
		{
			add_scaled(options, ability.Base, ability.Max, grade - GDE_StarCardGrade.Grade_1, GDE_StarCardGrade.Grade_7 - GDE_StarCardGrade.Grade_1);
		}

		static void add_scaled<T>(Dictionary<T, int> options, Dictionary<T, int> base_values, Dictionary<T, int> max_values, int step, int steps)
		{
			HashSet<T> keys = new HashSet<T>();
			if (base_values != null)
				keys.UnionWith(base_values.Keys);
			if (max_values != null)
				keys.UnionWith(max_values.Keys);
			foreach (T key in keys)
			{
				int b, m, now;
				if (base_values == null || !base_values.TryGetValue(key, out b))
					b = 0;
				if (max_values == null || !max_values.TryGetValue(key, out m))
					m = 0;
				int value = (steps <= 0) ? m : b + (m - b) * System.Math.Min(System.Math.Max(step, 0), steps) / steps;
				options.TryGetValue(key, out now);
				options[key] = now + value;
			}
		}

		// Each of the dice's abilities grows evenly from its base value at level 1 to its max at UpgradeMax.
		public static void SetFromTourDice(Dictionary<GDE_Option, int> options, GDS_Dice dice, int lv)
		{
			add_dice_option(options, dice.Ability_1, dice.AbilityValBase_1, dice.AbilityValMax_1, lv, dice.UpgradeMax);
			add_dice_option(options, dice.Ability_2, dice.AbilityValBase_2, dice.AbilityValMax_2, lv, dice.UpgradeMax);
			add_dice_option(options, dice.Ability_3, dice.AbilityValBase_3, dice.AbilityValMax_3, lv, dice.UpgradeMax);
			add_dice_option(options, dice.Ability_4, dice.AbilityValBase_4, dice.AbilityValMax_4, lv, dice.UpgradeMax);
		}

		static void add_dice_option(Dictionary<GDE_Option, int> options, GDE_Option key, int base_value, int max_value, int lv, int max_lv)
		{
			if (key == GDE_Option.NONE)
				return;
			int value = (max_lv <= 1) ? base_value : base_value + (max_value - base_value) * (lv - 1) / (max_lv - 1);
			options[key] = GetOptionValue(options, key) + value;
		}
	}
}

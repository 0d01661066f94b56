using common.logic.game;
using Xunit;

namespace Tests.Common
{
	// The board's money formulas, against values worked out by hand from the formulas' comments.
	public class MoneyFormulaTests
	{
		[Fact]
		public void Money_formulas_on_hand_worked_values()
		{
			// Host: 1000 * (1 - 230/(230+230)) * (1 - 10%) = 450.
			Assert.Equal(450, GameFormula.CalMoney_CH_HostPrice(1000, 230, 10, 0));
			// Takeover: 1000 * 150% * (1 + 20% block buff) = 1800.
			Assert.Equal(1800, GameFormula.CalMoney_CH_TakeOverPrice(1000, 0, 0.2f, 0, 0, 0));
			// Admission: 1000 * 90% * (1 + one award) = 1800.
			Assert.Equal(1800, GameFormula.CalMoney_CH_AdmissionPrice(1000, 1, false, 0f, 0f, 0f, 0, 0, 0f, 0f, 0, 0f, 0f, 0, 0, 0, 0, 0, 0));
			// Disposal: 1000 * 80% * (1 + 50 points * 0.2%) = 880.
			Assert.Equal(880, GameFormula.CalMoney_CH_DisposalPrice(1000, 50));
			// Resort admission with 3 resorts, upgraded: 1000 * (1 + 2 + 1) = 4000.
			Assert.Equal(4000, GameFormula.CalMoney_VC_AdmissionPrice(1000, 3, true, 0f, 0, 0, 0, 0));
			Assert.Equal(800, GameFormula.CalMoney_VC_DisposalPrice(1000));
			// Tax with 2 turns left: 10000 * (50% * 15%) * (2 halls + 1 resort) = 2250.
			Assert.Equal(2250, GameFormula.CalMoney_Tax(10000, 2, 1, 0, 2));
			// Mini game: 1000 * (1 + 100 points * 0.5%) = 1500.
			Assert.Equal(1500, GameFormula.CalMoney_Minigame(1000, 100, 0, 0f, 0, 0));
			// World tour: 2000 * (1 + 50% buff) * (1 + 10% item) = 3300.
			Assert.Equal(3300, GameFormula.CalMoney_WorldTourIncentive(2000, 0.5f, 10, 0));
			// Start money: 10000 * (1 + 40 points * 0.25%) = 11000.
			Assert.Equal(11000, GameFormula.CalMoney_BonusStartMoney(10000, 40, 0, 0));
		}

		[Fact]
		public void Rates_are_clamped_and_rounded_to_three_places()
		{
			Assert.Equal(1f, GameFormula.PointToRate(100000, 1f));
			Assert.Equal(0f, GameFormula.PointToRate(-5, 1f));
			Assert.Equal(0.333f, GameFormula.PointToRate_Reduction(100, 200f));
			// Tax turns past 30 use the last rate: 50% * 1.5% = 0.0075, kept to three places as 0.007.
			// Turns of 0 or fewer use the first rate.
			Assert.Equal(70, GameFormula.CalMoney_Tax(10000, 1, 0, 0, 99));
			Assert.Equal(GameFormula.CalMoney_Tax(10000, 1, 0, 0, 1), GameFormula.CalMoney_Tax(10000, 1, 0, 0, -3));
			// Discount points take from the building count: 345 points are half a building, 10000 * 7.5% * 1.5.
			Assert.Equal(1125, GameFormula.CalMoney_Tax(10000, 1, 1, 345, 2));
		}

		[Fact]
		public void Option_values_scale_from_base_to_max()
		{
			Assert.Equal(100, GameFormula.Calculator_OptionValue_Starcard(100, 200, GDE_StarCardGrade.Grade_1));
			Assert.Equal(200, GameFormula.Calculator_OptionValue_Starcard(100, 200, GDE_StarCardGrade.Grade_7));
			Assert.Equal(141, GameFormula.Calculator_OptionValue_Starcard(100, 200, GDE_StarCardGrade.Grade_4));
			Assert.Equal(10, GameFormula.Calculator_OptionValue_Dice(10, 48, 1));
			Assert.Equal(48, GameFormula.Calculator_OptionValue_Dice(10, 48, 20));
			Assert.Equal(100, GameFormula.Calculator_OptionValue_Character(100, 400, 1));
			Assert.Equal(400, GameFormula.Calculator_OptionValue_Character(100, 400, 40));
		}

		[Fact]
		public void Rock_paper_scissors_result_is_from_the_left_hand()
		{
			Assert.Equal(1, GameFormula.CalWinResult_Minigame(MiniGame_RockPaperScissor.ROCK, MiniGame_RockPaperScissor.SCISSOR));
			Assert.Equal(1, GameFormula.CalWinResult_Minigame(MiniGame_RockPaperScissor.SCISSOR, MiniGame_RockPaperScissor.PAPER));
			Assert.Equal(1, GameFormula.CalWinResult_Minigame(MiniGame_RockPaperScissor.PAPER, MiniGame_RockPaperScissor.ROCK));
			Assert.Equal(-1, GameFormula.CalWinResult_Minigame(MiniGame_RockPaperScissor.ROCK, MiniGame_RockPaperScissor.PAPER));
			Assert.Equal(0, GameFormula.CalWinResult_Minigame(MiniGame_RockPaperScissor.PAPER, MiniGame_RockPaperScissor.PAPER));
		}
	}
}

using System;
using System.IO;
using common.module;
using common.net.msg.web;
using Xunit;

namespace Tests.Common
{
	// The profanity filter and the nickname checker, loaded from word files the way the server does.
	public class WordFilterTests : IDisposable
	{
		/// <summary>
		/// Each test instance gets its own folder, so parallel tests never share word files;
		/// Dispose removes it.
		/// </summary>
		readonly string m_dir = Path.Combine(Path.GetTempPath(), "wordfilter_" + Guid.NewGuid().ToString("N"));

		public WordFilterTests()
		{
			Directory.CreateDirectory(m_dir);
			write(curse_filter_impl.get_filter_file_name(), "bad", "Worse");
			write(name_filter_impl.get_filter_file_allowedchars(), "");
			// The blank line must not become a word, or every name would contain it and "Player1"
			// would be refused.
			write(name_filter_impl.get_filter_file_illegalwords(), "admin", "");
			write(name_filter_impl.get_filter_file_smwords(), "Idol");
		}

		public void Dispose()
		{
			Directory.Delete(m_dir, true);
		}

		void write(string name, params string[] lines)
		{
			File.WriteAllText(Path.Combine(m_dir, name), string.Join(Environment.NewLine, lines));
		}

		curse_filter_impl curse()
		{
			var filter = new curse_filter_impl();
			Assert.True(filter.load_from_file(m_dir));
			return filter;
		}

		name_inspector inspector()
		{
			var names = new name_filter_impl();
			Assert.True(names.load_from_file(m_dir + Path.DirectorySeparatorChar));
			return new name_inspector(curse(), names);
		}

		[Fact]
		public void Profanity_filter_finds_and_masks_listed_words_even_with_punctuation_inside()
		{
			var filter = curse();

			Assert.True(filter.is_valid("hello there"));
			Assert.False(filter.is_valid("so BAD"));
			Assert.False(filter.is_valid("worse"));
			Assert.Equal("so *** day", filter.filtering("so bad day"));
			Assert.False(filter.is_valid("b.a-d"));
			// The mask covers the marks inside the match too: "b.a-d" is five stars.
			Assert.Equal("a ***** b", filter.filtering("a b.a-d b"));
		}

		[Fact]
		public void Profanity_filter_stops_at_a_leading_mark_or_more_than_five_marks_in_a_row()
		{
			var filter = curse();

			// match returns the matched length with its marks: 3 for "bad.", 8 for three letters
			// and five dots.
			Assert.Equal(0, filter.match(".bad"));
			Assert.Equal(3, filter.match("bad."));
			Assert.Equal(8, filter.match("b.....ad"));
			// Six dots in a row break the match.
			Assert.Equal(0, filter.match("b......ad"));
			Assert.Equal(0, filter.match("ba"));
			Assert.Null(filter.filtering(null));
			Assert.False(filter.is_valid(null));
			Assert.False(filter.add_curse_word(new string('x', 257)));
		}

		[Fact]
		public void Nickname_check_passes_a_good_name_and_refuses_a_short_or_banned_one()
		{
			var check = inspector();

			Assert.Equal(result.success, check.check("Player1"));
			Assert.Equal(result.nick_is_too_short, check.check("P"));
			// Illegal words are found inside the name and regardless of case.
			Assert.Equal(result.nick_disallowed, check.check("myAdmin"));
			// The profanity list applies to nicknames too: "badboy" contains "bad".
			Assert.Equal(result.nick_disallowed, check.check("badboy"));
		}

		[Fact]
		public void Nickname_check_rules_in_their_order()
		{
			var check = inspector();

			Assert.Equal(result.invalid_nickname, check.check(null));
			Assert.Equal(result.invalid_nickname, check.check(""));
			// Nine characters are too many; eight pass.
			Assert.Equal(result.nick_is_too_long, check.check("ninechars"));
			Assert.Equal(result.success, check.check("eightchr"));
			// Without both filters every name is invalid.
			Assert.Equal(result.invalid_nickname, new name_inspector(null, null).check("Player1"));
			Assert.Equal(result.nick_space, check.check(" lead"));
			Assert.Equal(result.nick_space, check.check("trail "));
			Assert.Equal(result.nick_space, check.check("in side"));
			// Reserved nicknames (the "sm" list) are refused only when written exactly.
			Assert.Equal(result.nick_special, check.check("Idol"));
			Assert.Equal(result.success, check.check("idol"));
			Assert.False(check.check_special_str("see http://x.io"));
		}
	}
}

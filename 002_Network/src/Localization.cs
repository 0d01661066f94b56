/*
 * Resolves localization keys to text in the current language and post-processes it. Reserved-word
 * tokens are filled with numbers from the game database, positional arguments are applied only
 * when they match the text's placeholders, and Korean particle tokens are resolved from the
 * preceding syllable. Localization is a data singleton: on creation it loads the built-in table
 * into its LocalizationData and picks a language, and LoadBundleData later merges a second table
 * from the resource bundle. LocalizationData holds one row of four language strings per key, read
 * from JSON arrays.
 */
using UnityEngine;
using System.Collections.Generic;
using Singleton.Data;


public class Localization : SingletonData<Localization>
{
	/// <summary>
	/// Guards LoadBundleData so the bundle table is merged at most once per instance.
	/// </summary>
	bool _loaded_bundle_data = false;

	public Language CurrentLang { get; private set; }
	/// <summary>
	/// Only Korean maps to "KR"; every other language, Chinese included, yields "EN".
	/// </summary>
	public string ContryCodeByCurrentLanguage
	{
		get { string contryCode = "EN";  if (Language.KOREAN == CurrentLang) contryCode = "KR"; return contryCode; }
	}
	public bool IsKoreanLanguage { get { return CurrentLang == Language.KOREAN; } }

    LocalizationData LocalData = new LocalizationData();

	protected override bool InitInstance ()
	{
		// The table is cleared and filled from Resources before the language is chosen and the UI
		// refresh is triggered.
		LocalData.Initialize();

        LoadLanguage();

        return true;
	}

	public void LoadBundleData()
	{
		if (_loaded_bundle_data)
			return;

		LocalData.LoadBundleData();

		_loaded_bundle_data = true;
	}

	protected override void ReleaseInstance ()
	{

	}

	/// <summary>
	/// Returns empty for a null or empty key; a missing key comes back as '#' plus the looked-up
	/// key. Arguments are applied only when the text has exactly as many consecutive placeholders
	/// as there are arguments, so "{0} of {1}" with one argument is returned unformatted.
	/// </summary>
	public string GetLocalizeStr(string _local_key, params string[] _args)
	{
		if (string.IsNullOrEmpty(_local_key))
			return string.Empty;

		string result = string.Empty;

        string rawText = LocalData.GetLocalizedText( CurrentLang, _local_key);
  
        if (_args != null && _args.Length > 0)
        {
            int args_length = _args.Length;
            int format_string_arg_count = FindArgumentCountInFormatString(rawText);
            if ((format_string_arg_count > 0)
                && (format_string_arg_count == args_length))
            {
                result = string.Format( rawText, _args );
            }
            else
            {
                result = rawText;
            }
        }
        else
        {
            result = rawText;
        }

		// Particle tokens are resolved last, so the syllable they inspect is part of the final
		// text, including formatted arguments.
		MakePostPosition(ref result);

		return result;
	}

    /// <summary>
    /// Reserved words are expanded first, using values for the given star card grade. This means
    /// the placeholder count and the particle resolution both see the expanded text.
    /// </summary>
    public string GetLocalizeStr_ReservedWord(string _local_key, GDE_StarCardGrade _starcard_grade, params string[] _args)
    {
        string result = string.Empty;

        string rawText = LocalData.GetLocalizedText(CurrentLang, _local_key);

        // The '$' test is a cheap pre-check; IsReservedWord confirms that one of the six known
        // prefixes is present.
        if (rawText.Contains("$") && IsReservedWord(rawText))
        {
            ReplaceReservedWord(_starcard_grade, ref rawText);
        }

        if (_args != null && _args.Length > 0)
        {
            int args_length = _args.Length;
            int format_string_arg_count = FindArgumentCountInFormatString(rawText);
            if ((format_string_arg_count > 0)
                && (format_string_arg_count == args_length))
            {
                result = string.Format(rawText, _args);
            }
            else
            {
                result = rawText;
            }
        }
        else
        {
            result = rawText;
        }

        MakePostPosition(ref result);

        return result;
    }

	/// <summary>
	/// Korean only: resolves one "$kr;...$" token per call and recurses until none is left; the
	/// token runs from "$kr;" to the next '$'. If the character before the token is a Hangul
	/// syllable with a final consonant, the character right after "$kr;" is used; otherwise the
	/// character just before the token's last ';' is used. For "$kr;A;B;$" that gives A after a
	/// closed syllable, and B after an open syllable, a digit or Latin text.
	/// </summary>
	private void MakePostPosition(ref string result)
	{
		if (Language.KOREAN == CurrentLang &&
      		result.Contains("$kr;"))
		{
			int beginIndex = result.IndexOf("$kr;");
			int endIndex = result.IndexOf("$", (beginIndex + 1));
			string replaceTarget = result.Substring(beginIndex, endIndex + 1 - beginIndex);

			char[] lastInputText = result.ToCharArray(beginIndex - 1, 1);
			if (HasJongSung(lastInputText[0]))
			{
				int lastIndex = result.IndexOf(";", beginIndex);
				string replacement = result.Substring(lastIndex + 1, 1);
				// Replace swaps every identical copy of the token, not only this one.
				result = result.Replace(replaceTarget, replacement);
			}
			else
			{
				int lastIndex = result.LastIndexOf(";", (endIndex - 1));
				string replacement = result.Substring(lastIndex - 1, 1);
				result = result.Replace(replaceTarget, replacement);
			}

			MakePostPosition(ref result);
		}
	}

	/// <summary>
	/// Uses the Unicode Hangul syllable layout: syllables start at U+AC00 in groups of 28 finals,
	/// so (code − 0xAC00) % 28 is the final-consonant index, with 0 meaning none. For example, 가
	/// (U+AC00) gives 0 and 각 (U+AC01) gives 1.
	/// </summary>
	bool HasJongSung(char charData)
	{
		if (0xAC00 <= charData && charData <= 0xD7A3)
		{
			int index = charData - 0xAC00;
			int jongCheck = index % 28;
			if (jongCheck > 0)
				return true;
			else
				return false;
		}

		return false;
	}

    /// <summary>
    /// Expands one reserved-word token per call, checking the prefixes in a fixed order, and
    /// recurses until no known prefix remains. Each token spans from its prefix to the next '$', as
    /// in "$PlayerBuff@Name@Duration$". Every occurrence is replaced by its handler's result, which
    /// is an empty string when the token cannot be resolved.
    /// </summary>
    void ReplaceReservedWord(GDE_StarCardGrade starcard_grade, ref string text)
    {
        if (text.Contains("$StarCardSkill"))
        {
            int beginIndex = text.IndexOf("$StarCardSkill");
            int endIndex = text.IndexOf("$", (beginIndex + 1));
            string replaceTarget = text.Substring(beginIndex, endIndex + 1 - beginIndex);

            text = text.Replace(replaceTarget, ReplaceReservedWord_StarCardSkill(replaceTarget, starcard_grade));
            ReplaceReservedWord(starcard_grade, ref text);
        }
        else if (text.Contains("$SMCardSkill"))
        {
            int beginIndex = text.IndexOf("$SMCardSkill");
            int endIndex = text.IndexOf("$", (beginIndex + 1));
            string replaceTarget = text.Substring(beginIndex, endIndex + 1 - beginIndex);

            text = text.Replace(replaceTarget, ReplaceReservedWord_SMCardSkill(replaceTarget));
            ReplaceReservedWord(starcard_grade, ref text);
        }
        else if (text.Contains("$PlayerBuff"))
        {
            int beginIndex = text.IndexOf("$PlayerBuff");
            int endIndex = text.IndexOf("$", (beginIndex + 1));
            string replaceTarget = text.Substring(beginIndex, endIndex + 1 - beginIndex);

            text = text.Replace(replaceTarget, ReplaceReservedWord_PlayerBuff(replaceTarget, starcard_grade));
            ReplaceReservedWord(starcard_grade, ref text);
        }
        else if (text.Contains("$BlockBuff"))
        {
            int beginIndex = text.IndexOf("$BlockBuff");
            int endIndex = text.IndexOf("$", (beginIndex + 1));
            string replaceTarget = text.Substring(beginIndex, endIndex + 1 - beginIndex);

            text = text.Replace(replaceTarget, ReplaceReservedWord_BlockBuff(replaceTarget, starcard_grade));
            ReplaceReservedWord(starcard_grade, ref text);
        }
        else if (text.Contains("$SetBuff"))
        {
            int beginIndex = text.IndexOf("$SetBuff");
            int endIndex = text.IndexOf("$", (beginIndex + 1));
            string replaceTarget = text.Substring(beginIndex, endIndex + 1 - beginIndex);

            text = text.Replace(replaceTarget, ReplaceReservedWord_SetBuff(replaceTarget));
            ReplaceReservedWord(starcard_grade, ref text);
        }
        else if (text.Contains("$CharacterItem"))
        {
            int beginIndex = text.IndexOf("$CharacterItem");
            int endIndex = text.IndexOf("$", (beginIndex + 1));
            string replaceTarget = text.Substring(beginIndex, endIndex + 1 - beginIndex);

            text = text.Replace(replaceTarget, ReplaceReservedWord_ItemSkill(replaceTarget));
            ReplaceReservedWord(starcard_grade, ref text);
        }
    }

    /// <summary>
    /// Reads the name between the first and last '@' and looks it up in GameDB. TriggerRate and P1
    /// depend on the grade, while P2 does not. Any other suffix yields an empty string; so does an
    /// exception from the lookup or parsing, which is also logged.
    /// </summary>
    string ReplaceReservedWord_StarCardSkill(string reservedWord, GDE_StarCardGrade starcard_grade)
    {
        var beginIndex = reservedWord.IndexOf("@");
        var endIndex = reservedWord.LastIndexOf("@");

        try
        {
            var skillname = reservedWord.Substring(beginIndex + 1, endIndex - 1 - beginIndex);
            var DB_StarCardSkill = common.GameDB.instance.FindStarCardSkill_FromSkillName(skillname);

            if (reservedWord.Contains("TriggerRate$"))
            {
                var param = GetStarCardTriggerRate(DB_StarCardSkill, starcard_grade);
                // Replacing the whole word with the number simply returns the number as text.
                return reservedWord.Replace(reservedWord, param.ToString());
            }
            else if (reservedWord.Contains("P1$"))
            {
                var param = GetStarCardParam1(DB_StarCardSkill, starcard_grade);
                return reservedWord.Replace(reservedWord, param.ToString());
            }
            else if (reservedWord.Contains("P2$"))
            {
                return reservedWord.Replace(reservedWord, DB_StarCardSkill.Param2.ToString());
            }
        }
        catch (System.Exception e)
        {
            Debug.LogErrorFormat("Invalid reserved word ReplaceReservedWord_StarCardSkill(). word='{0}'\n error='{1}'", reservedWord, e);
        }

        return string.Empty;
    }
    
    /// <summary>
    /// Same parsing as the star card handler; both P1 and P2 are read straight from the record with
    /// no grade.
    /// </summary>
    string ReplaceReservedWord_SMCardSkill(string reservedWord)
    {
        var beginIndex = reservedWord.IndexOf("@");
        var endIndex = reservedWord.LastIndexOf("@");

        try
        {
            var skillname = reservedWord.Substring(beginIndex + 1, endIndex - 1 - beginIndex);
            var DB_SMCardSkill = common.GameDB.instance.FindSMCardSkill_FromSkillName(skillname);

            if (reservedWord.Contains("P1$"))
            {
                return reservedWord.Replace(reservedWord, DB_SMCardSkill.Param1.ToString());
            }
            else if (reservedWord.Contains("P2$"))
            {
                return reservedWord.Replace(reservedWord, DB_SMCardSkill.Param2.ToString());
            }
        }
        catch (System.Exception e)
        {
            Debug.LogErrorFormat("Invalid reserved word ReplaceReservedWord_SMCardSkill(). word='{0}'\n error='{1}'", reservedWord, e);
        }

        return string.Empty;
    }
    
    /// <summary>
    /// Duration and P1 are chosen by grade from the player buff columns; other suffixes give an
    /// empty string.
    /// </summary>
    string ReplaceReservedWord_PlayerBuff(string reservedWord, GDE_StarCardGrade starcard_grade)
    {
        var beginIndex = reservedWord.IndexOf("@");
        var endIndex = reservedWord.LastIndexOf("@");

        try
        {
            var buffname = reservedWord.Substring(beginIndex + 1, endIndex - 1 - beginIndex);
            var DB_PlayerBuff = common.GameDB.instance.FindPlayerBuff_FromBuffName(buffname);

            if (reservedWord.Contains("Duration$"))
            {
                var param = GetPlayerBuffDuration(DB_PlayerBuff, starcard_grade);
                return reservedWord.Replace(reservedWord, param.ToString());
            }
            else if (reservedWord.Contains("P1$"))
            {
                var param = GetPlayerBuffParam(DB_PlayerBuff, starcard_grade);
                return reservedWord.Replace(reservedWord, param.ToString());
            }
        }
        catch (System.Exception e)
        {
            Debug.LogErrorFormat("Invalid reserved word ReplaceReservedWord_PlayerBuff(). word='{0}'\n error='{1}'", reservedWord, e);
        }

        return string.Empty;
    }
    
    /// <summary>
    /// Mirror of the player buff handler, over block buff records looked up by name.
    /// </summary>
    string ReplaceReservedWord_BlockBuff(string reservedWord, GDE_StarCardGrade starcard_grade)
    {
        var beginIndex = reservedWord.IndexOf("@");
        var endIndex = reservedWord.LastIndexOf("@");

        try
        {
            var buffname = reservedWord.Substring(beginIndex + 1, endIndex - 1 - beginIndex);
            var DB_BlockBuff = common.GameDB.instance.FindBlockBuff_FromBuffName(buffname);

            if (reservedWord.Contains("Duration$"))
            {
                var param = GetBlockBuffDuration(DB_BlockBuff, starcard_grade);
                return reservedWord.Replace(reservedWord, param.ToString());
            }
            else if (reservedWord.Contains("P1$"))
            {
                var param = GetBlockBuffParam(DB_BlockBuff, starcard_grade);
                return reservedWord.Replace(reservedWord, param.ToString());
            }
        }
        catch (System.Exception e)
        {
            Debug.LogErrorFormat("Invalid reserved word ReplaceReservedWord_BlockBuff(). word='{0}'\n error='{1}'", reservedWord, e);
        }

        return string.Empty;
    }

    /// <summary>
    /// Only the Param suffix is handled, and its value does not depend on grade.
    /// </summary>
    string ReplaceReservedWord_SetBuff(string reservedWord)
    {
        var beginIndex = reservedWord.IndexOf("@");
        var endIndex = reservedWord.LastIndexOf("@");

        try
        {
            var buffname = reservedWord.Substring(beginIndex + 1, endIndex - 1 - beginIndex);
            var DB_SetBuff = common.GameDB.instance.FindSetEffect_FromBuffName(buffname);

            if (reservedWord.Contains("Param$"))
            {
                return reservedWord.Replace(reservedWord, DB_SetBuff.Param.ToString());
            }
        }
        catch (System.Exception e)
        {
            Debug.LogErrorFormat("Invalid reserved word ReplaceReservedWord_BlockBuff(). word='{0}'\n error='{1}'", reservedWord, e);
        }

        return string.Empty;
    }

    /// <summary>
    /// Looks the name up as an item; Prob returns its Prob field and P1 returns its Param field.
    /// </summary>
    string ReplaceReservedWord_ItemSkill(string reservedWord)
    {
        var beginIndex = reservedWord.IndexOf("@");
        var endIndex = reservedWord.LastIndexOf("@");

        try
        {
            var itemName = reservedWord.Substring(beginIndex + 1, endIndex - 1 - beginIndex);
            var DB_ItemSkill = common.GameDB.instance.FindItem_FromItemName(itemName);

            if (reservedWord.Contains("Prob$"))
            {
                return reservedWord.Replace(reservedWord, DB_ItemSkill.Prob.ToString());
            }
            else if (reservedWord.Contains("P1$"))
            {
                return reservedWord.Replace(reservedWord, DB_ItemSkill.Param.ToString());
            }
        }
        catch (System.Exception e)
        {
            Debug.LogErrorFormat("Invalid reserved word ReplaceReservedWord_BlockBuff(). word='{0}'\n error='{1}'", reservedWord, e);
        }

        return string.Empty;
    }

    bool IsReservedWord(string text)
    {
        if (text.Contains("$StarCardSkill")
            || text.Contains("$SMCardSkill")
            || text.Contains("$PlayerBuff")
            || text.Contains("$BlockBuff")
            || text.Contains("$SetBuff")
            || text.Contains("$CharacterItem"))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Maps grades 1 to 7 onto the matching numbered column; any other grade value returns 0. The
    /// five lookups below follow the same scheme.
    /// </summary>
    int GetStarCardTriggerRate(GDS_ClientDefine.GDS_StarCardSkill DB_StarCardSkill, GDE_StarCardGrade starcard_grade)
    {
        switch (starcard_grade)
        {
            case GDE_StarCardGrade.Grade_1:
                return DB_StarCardSkill.TriggerRate_1;
            case GDE_StarCardGrade.Grade_2:
                return DB_StarCardSkill.TriggerRate_2;
            case GDE_StarCardGrade.Grade_3:
                return DB_StarCardSkill.TriggerRate_3;
            case GDE_StarCardGrade.Grade_4:
                return DB_StarCardSkill.TriggerRate_4;
            case GDE_StarCardGrade.Grade_5:
                return DB_StarCardSkill.TriggerRate_5;
            case GDE_StarCardGrade.Grade_6:
                return DB_StarCardSkill.TriggerRate_6;
            case GDE_StarCardGrade.Grade_7:
                return DB_StarCardSkill.TriggerRate_7;
        }

        return 0;
    }

    int GetStarCardParam1(GDS_ClientDefine.GDS_StarCardSkill DB_StarCardSkill, GDE_StarCardGrade starcard_grade)
    {
        switch (starcard_grade)
        {
            case GDE_StarCardGrade.Grade_1:
                return DB_StarCardSkill.Param1_1;
            case GDE_StarCardGrade.Grade_2:
                return DB_StarCardSkill.Param1_2;
            case GDE_StarCardGrade.Grade_3:
                return DB_StarCardSkill.Param1_3;
            case GDE_StarCardGrade.Grade_4:
                return DB_StarCardSkill.Param1_4;
            case GDE_StarCardGrade.Grade_5:
                return DB_StarCardSkill.Param1_5;
            case GDE_StarCardGrade.Grade_6:
                return DB_StarCardSkill.Param1_6;
            case GDE_StarCardGrade.Grade_7:
                return DB_StarCardSkill.Param1_7;
        }

        return 0;
    }

    int GetPlayerBuffDuration(GDS_ClientDefine.GDS_PlayerBuff DB_PlayerBuff, GDE_StarCardGrade starcard_grade)
    {
        switch (starcard_grade)
        {
            case GDE_StarCardGrade.Grade_1:
                return DB_PlayerBuff.Duration_1;
            case GDE_StarCardGrade.Grade_2:
                return DB_PlayerBuff.Duration_2;
            case GDE_StarCardGrade.Grade_3:
                return DB_PlayerBuff.Duration_3;
            case GDE_StarCardGrade.Grade_4:
                return DB_PlayerBuff.Duration_4;
            case GDE_StarCardGrade.Grade_5:
                return DB_PlayerBuff.Duration_5;
            case GDE_StarCardGrade.Grade_6:
                return DB_PlayerBuff.Duration_6;
            case GDE_StarCardGrade.Grade_7:
                return DB_PlayerBuff.Duration_7;
        }

        return 0;
    }

    int GetPlayerBuffParam(GDS_ClientDefine.GDS_PlayerBuff DB_PlayerBuff, GDE_StarCardGrade starcard_grade)
    {
        switch (starcard_grade)
        {
            case GDE_StarCardGrade.Grade_1:
                return DB_PlayerBuff.Param_1;
            case GDE_StarCardGrade.Grade_2:
                return DB_PlayerBuff.Param_2;
            case GDE_StarCardGrade.Grade_3:
                return DB_PlayerBuff.Param_3;
            case GDE_StarCardGrade.Grade_4:
                return DB_PlayerBuff.Param_4;
            case GDE_StarCardGrade.Grade_5:
                return DB_PlayerBuff.Param_5;
            case GDE_StarCardGrade.Grade_6:
                return DB_PlayerBuff.Param_6;
            case GDE_StarCardGrade.Grade_7:
                return DB_PlayerBuff.Param_7;
        }

        return 0;
    }

    int GetBlockBuffDuration(GDS_ClientDefine.GDS_BlockBuff DB_BlockBuff, GDE_StarCardGrade starcard_grade)
    {
        switch (starcard_grade)
        {
            case GDE_StarCardGrade.Grade_1:
                return DB_BlockBuff.Duration_1;
            case GDE_StarCardGrade.Grade_2:
                return DB_BlockBuff.Duration_2;
            case GDE_StarCardGrade.Grade_3:
                return DB_BlockBuff.Duration_3;
            case GDE_StarCardGrade.Grade_4:
                return DB_BlockBuff.Duration_4;
            case GDE_StarCardGrade.Grade_5:
                return DB_BlockBuff.Duration_5;
            case GDE_StarCardGrade.Grade_6:
                return DB_BlockBuff.Duration_6;
            case GDE_StarCardGrade.Grade_7:
                return DB_BlockBuff.Duration_7;
        }

        return 0;
    }

    int GetBlockBuffParam(GDS_ClientDefine.GDS_BlockBuff DB_BlockBuff, GDE_StarCardGrade starcard_grade)
    {
        switch (starcard_grade)
        {
            case GDE_StarCardGrade.Grade_1:
                return DB_BlockBuff.Param_1;
            case GDE_StarCardGrade.Grade_2:
                return DB_BlockBuff.Param_2;
            case GDE_StarCardGrade.Grade_3:
                return DB_BlockBuff.Param_3;
            case GDE_StarCardGrade.Grade_4:
                return DB_BlockBuff.Param_4;
            case GDE_StarCardGrade.Grade_5:
                return DB_BlockBuff.Param_5;
            case GDE_StarCardGrade.Grade_6:
                return DB_BlockBuff.Param_6;
            case GDE_StarCardGrade.Grade_7:
                return DB_BlockBuff.Param_7;
        }

        return 0;
    }

    /// <summary>
    /// Counts consecutive placeholders from {0} upward and stops at the first missing index,
    /// checking at most {0} to {99}. "{0} and {2}" counts 1, "{1}" alone counts 0, and a repeated
    /// {0} still counts once.
    /// </summary>
    int FindArgumentCountInFormatString(string _format_string)
    {
        int result = 0;

        if (string.IsNullOrEmpty(_format_string) == false)
        {
            string arg_string = string.Empty;
            for (int i = 0; i < 100; ++i)
            {
                arg_string = "{" + i + "}";
                if (_format_string.Contains(arg_string) == false)
                {
                    break;
                }
                else
                {
                    result += 1;
                }
            }
        }

        return result;
    }

    /// <summary>
    /// A saved choice of Language.None falls back to the system language, and the resolved language
    /// is written back to GameOption. The asset bundle variant is initialised only after
    /// CurrentLang is set.
    /// </summary>
    void LoadLanguage()
    {
        Language curLang = GameOption.SelectedLanguage;

        if (Language.None == curLang)
        {
            curLang = GetDefaultLanguage();
        }

        SetLanguage(curLang);

        GameOption.SelectedLanguage = curLang;

		Singleton.Data.SingletonData<ResourceMgr>.Instance.InitAssetBundleVariant();
    }

	/// <summary>
	/// Plain Chinese is treated as Simplified Chinese; every system language not listed falls back
	/// to English.
	/// </summary>
	public static Language GetDefaultLanguage ()
	{
        switch (Application.systemLanguage)
        {
            case SystemLanguage.Korean:
                return Language.KOREAN;
            case SystemLanguage.Chinese:
                return Language.CHINESES_SIMPLIFIED;
            case SystemLanguage.ChineseSimplified:
                return Language.CHINESES_SIMPLIFIED;
            case SystemLanguage.ChineseTraditional:
                return Language.CHINESES_TRADEITIONAL;
			default:
	            return Language.ENGLISH;
        }
	}

    /// <summary>
    /// CurrentLang is updated before ChangeAllLocalizationText is called, so any lookup made during
    /// that refresh already sees the new language.
    /// </summary>
    public void SetLanguage(Language CurLang)
    {
        CurrentLang = CurLang;
		
        UILocalizatonText.ChangeAllLocalizationText();
    }
}

/// <summary>
/// Holds the loaded text table. Each key maps to a four-entry array indexed by (int)Language, read
/// from JSON rows that have a KEY field and one field per LangCode name.
/// </summary>
public class LocalizationData
{
    /// <summary>
    /// The JSON column of each Language, in the enum's order.
    /// </summary>
    string[] LangCode = { "Korean", "English", "ChineseSimplified", "ChineseTraditional" };

    Dictionary<string, string[]> LocalText
        = new Dictionary<string, string[]>();

    public LocalizationData() { }

    /// <summary>
    /// Clears everything already loaded, unlike LoadBundleData, which adds to the current table.
    /// </summary>
    public void Initialize()
    {
        LocalText.Clear();
        TextAsset asset = Resources.Load<TextAsset>("RenneRaRes/Localization/Localization_init");
        LoadData(asset);
    }

    public void LoadBundleData()
    {
		TextAsset asset = Singleton.Data.SingletonData<ResourceMgr>.Instance.Load<TextAsset>(ResourceMgr.ResType.LOCALIZATION, "Localization");
		LoadData(asset);
    }

    public bool ContainLocalizedKey(string LocalKey)
    {
        LocalKey = ConvertToUpper(LocalKey);

        return LocalText.ContainsKey(LocalKey);
    }

    /// <summary>
    /// Lookup keys are upper-cased unless they contain "GDE_", while LoadData stores keys as
    /// written, so table keys match only if they are already in that form. A missing key is logged
    /// and returned as '#' plus the converted key.
    /// </summary>
    public string GetLocalizedText(Language Lang, string LocalKey)
    {
        LocalKey = ConvertToUpper(LocalKey);
        if (LocalKey == string.Empty)
        {
            return string.Empty;
        }

        if (LocalText.ContainsKey(LocalKey))
        {
            return LocalText[LocalKey][(int)Lang];
        }
        else
        {
            common.log.error("<< Check Localization >> : {0}", LocalKey);

            return "#" + LocalKey;
        }
    }

    /// <summary>
    /// Reverse lookup by linear scan over the Korean column, trimming spaces from the input as
    /// LoadData does for stored text. Returns the first matching key, or an empty string.
    /// </summary>
    public string FindLocalKeyByKoreanText(string KoreanText)
    {
        string removeWhiteKoreanText = RemoveWhiteSpace(KoreanText);

        foreach (var KeyValue in LocalText)
        {
            if (KeyValue.Value[0] == removeWhiteKoreanText)
            {
                return KeyValue.Key;
            }
        }

        return string.Empty;
    }

    /// <summary>
    /// Rows whose key is already present are logged and skipped, so the first table loaded wins for
    /// that key. A null asset is logged and leaves the table unchanged.
    /// </summary>
    void LoadData(TextAsset asset)
    {
        if (asset == null)
        {
            Debug.LogError("not fount localization file");
            return;
        }

        string jsonStr= asset.text;

        var table = LitJson.JsonMapper.ToObject(jsonStr);
        for (int i = 0, data_count = table.Count; i < data_count; ++i)
        {
            var data = table[i];

            string localKey = data["KEY"].ToString();

            if (LocalText.ContainsKey(localKey))
            {
                Debug.LogErrorFormat("duplication localization key. used = '{0}'", localKey);
                continue;
            }

            string[] Text = new string[4];

            int cur_lang_idx = 0;
            int max_lang_count = LangCode.Length;
            // Walks Language values from KOREAN up to index 3, stopping early if LangCode has
            // fewer names and leaving those slots null.
            for (Language lang_idx = Language.KOREAN;
                        (int)lang_idx < 4;
                        ++lang_idx )
            {
                cur_lang_idx = (int)lang_idx;
                if (cur_lang_idx >= max_lang_count)
                    break;

                var lang_data	= data[LangCode[cur_lang_idx]];

                // Each cell is trimmed of spaces, and a literal backslash-n becomes a real line
                // break.
                var removeWhite = RemoveWhiteSpace(lang_data.ToString());
                Text[(int)lang_idx] = AdjustLinFeed(removeWhite);
            }

            LocalText.Add(localKey, Text);
        }
    }

    string RemoveWhiteSpace(string text)
    {
        // Only the space character is trimmed; tabs and line breaks stay.
        char[] RemoveChar = { ' ' };
        string beforeTrim = text.TrimStart(RemoveChar);
        return (beforeTrim.TrimEnd(RemoveChar));
    }

    string AdjustLinFeed(string text)
    {
        string adjustText = text.Replace("\\n", "\n");

        return adjustText;
    }

    string ConvertToUpper(string LocalKey)
    {
		return (LocalKey.Contains("GDE_")) ? LocalKey : LocalKey.ToUpper();
    }
}

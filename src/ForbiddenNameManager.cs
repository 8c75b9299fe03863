/*
 * Builds a single regular expression that matches any non-word character, an underscore, or any
 * word from the RandNameForbidden sheet. It uses that expression to test input or mask it.
 * Instance hands out one shared manager, and the regex is built on first use and then kept, so
 * this manager does not see sheet changes made after that.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;

public class ForbiddenNameManager
{
    public ForbiddenNameManager()
    {

    }

    private static ForbiddenNameManager mEntity = null;
    public static ForbiddenNameManager Instance()
    {
        if (mEntity == null)
        {
            mEntity = new ForbiddenNameManager();
        }
        return mEntity;
    }

    #region Properties
    private Regex mRegex;
    private Regex GetRegex()
    {
        if (mRegex == null)
        {
            mRegex = new Regex(GetPattern());
        }

        return mRegex;
    }
    #endregion


    /// <summary>
    /// 是否含有敏感词
    /// </summary>
    /// <param name="input"></param>
    /// <returns></returns>
    public bool HasBlockWords(string input)
    {
        Regex regex = GetRegex();
        // Succeeds on the first match anywhere in the input. A name containing a space or
        // punctuation, which \W matches, therefore counts as blocked even without a sheet word.
        Match m = regex.Match(input);
        return m.Success;
    }

    /// <summary>
    /// 敏感词替换
    /// </summary>
    public string WordsFilter(string input)
    {
        Regex regex = GetRegex();
        // Each match, including every single non-word character or underscore, becomes three
        // asterisks, so a_b becomes a***b.
        return regex.Replace(input, "***");
    }

    private string GetPattern()
    {
        StringBuilder sb = new StringBuilder();
        SheetManager.RandNameForbiddenRow[] badWords = SheetManager.RandNameForbidden.GetAll();
        sb.AppendFormat("|({0})", @"\W");
        sb.AppendFormat("|({0})", @"_");
        // Every alternative is appended with a leading pipe, so removing the first character
        // leaves (\W)|(_) to start the pattern.
        sb.Remove(0, 1);

        for (int i = 0; i < badWords.Length; ++i)
        {
            string word = badWords[i].names;
            // Each word gets its own group, so sheet words a and b give (\W)|(_)|(a)|(b).
            sb.AppendFormat("|({0})", word);
        }
        return sb.ToString();
    }
}

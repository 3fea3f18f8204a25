/*
 * Sets the app language from the device's system language and picks fonts to match it. Other code
 * calls the static helpers to fetch localized strings and put them on UI Text components. Each
 * helper also chooses a font for the text. InitCountryManager must run before these helpers,
 * because they depend on the language set there and on the singleton's assigned fonts.
 */
using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;

public class CountryManager : Singleton<CountryManager>
{
    public Font koreanFont;
    public Font englishFont;
    public Font japaneaseFont;
    
    //!모든 국가에서 보여질 폰트는 GlobalValue에, 지문에서만 보여질 폰트 CountryManager에 둘 것!
    public void InitCountryManager()
    {
        SetLanguage();
    }

    /// <summary>
    /// Maps Korean, English and Japanese to their language codes. Any other system language falls
    /// back to "en".
    /// </summary>
    private void SetLanguage()
    {
        switch (Application.systemLanguage)
        {
            case SystemLanguage.Korean:
                LanguageManager.Instance.ChangeLanguage("ko");

                // Dropping the Japanese font reference before the UnloadUnusedAssets call below
                // lets Unity free that font if nothing else references it.
                japaneaseFont = null;

                break;
            case SystemLanguage.English:
                LanguageManager.Instance.ChangeLanguage("en");

                japaneaseFont = null;
                break;
            case SystemLanguage.Japanese:
                LanguageManager.Instance.ChangeLanguage("ja");
                break;
            default:
                //English return
                LanguageManager.Instance.ChangeLanguage("en");
                break;
        }

        Resources.UnloadUnusedAssets();
    }

    public static void SetTextValue(string key, Text text)
    {
        // Unlike SetFormatedTextValue, this does not check text for null.
        string source = GetTextValue(key);
        
        text.font = Singleton<CountryManager>.Instance.GetCurrFont(source);
        text.text = source;
    }

    public static void SetFormatedTextValue(string key,int value, Text text)
    {
        string source = GetFormatedTextValue(key, value);

        // The string is fetched even when text is null. Only the assignment is skipped.
        if(text != null)
        {
            text.font = Singleton<CountryManager>.Instance.GetCurrFont(source);
            text.text = source;
        }
    }

    public static void SetFontByCurrSource(string source, Text text)
    {
        text.font = Singleton<CountryManager>.Instance.GetCurrFont(source);
        text.text = source;
    }

    public static string GetTextValue(string key)
    {
        return LanguageManager.Instance.GetTextValue(key);
    }

    public static string GetFormatedTextValue(string key, int value)
    {
        // Fills the "XX" placeholder with the number. For example, "XX stars" with value 3 becomes
        // "3 stars". Every occurrence is replaced.
        return LanguageManager.Instance.GetTextValue(key).Replace("XX", value.ToString());
    }

    //OX만 국가별로 퀴즈 재배치 필요
    public bool IsOXAnswerCountry()
    {
        SystemLanguage currSl = Application.systemLanguage;

        // Returns true only when the device language is Korean or Japanese, whatever language was
        // passed to ChangeLanguage.
        if (currSl == SystemLanguage.Korean || currSl == SystemLanguage.Japanese)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Chooses the font from the quiz's language argument, not from the device language. Any
    /// language other than Korean or Japanese gets englishFont.
    /// </summary>
    public void SetFontByQuizLang(Text text, SystemLanguage sl)
    {
        switch (sl)
        {
            case SystemLanguage.Korean:
                text.font = koreanFont;
                break;
            case SystemLanguage.Japanese:
                text.font = japaneaseFont;
                break;
            default:
                text.font = englishFont;
                break;
        }
    }

    /// <summary>
    /// The font depends on the last character of source, so source must not be empty. Under Korean
    /// or Japanese, text ending in an ASCII letter gets englishFont. For example, "스테이지 A" gets
    /// englishFont and "스테이지" gets koreanFont.
    /// </summary>
    private Font GetCurrFont(string source)
    {
        switch (Application.systemLanguage)
        {
            case SystemLanguage.Korean:
                if (IsEnglish(source[source.Length - 1]))
                    return englishFont;
                else
                    return koreanFont;

            case SystemLanguage.English:
                return englishFont;

            case SystemLanguage.Japanese:
                if (IsEnglish(source[source.Length - 1]))
                    return englishFont;
                else
                    return japaneaseFont;
            default:
                return englishFont;
        }
    }

    /// <summary>
    /// Only the ASCII ranges a–z and A–Z count. Digits, punctuation and accented letters return
    /// false.
    /// </summary>
    private bool IsEnglish(char ch)
    {
        if (('a' <= ch && ch <= 'z') || ('A' <= ch && ch <= 'Z'))
        {
            return true;
        }

        return false;
    }
}

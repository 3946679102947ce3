// Stand-in for the maker's UI libraries (namespaces Controls.MessageBox and LangStrResource),
// which can't be had. These machines have no desktop, so the error box writes to standard error;
// no language tables ship, so a lookup answers the given text.
using System;

namespace Controls.MessageBox
{
    /// <summary>
    /// Message boxes shown to the user.
    /// </summary>
    public static class NovaMessageBox
    {
        /// <summary>
        /// Shows an error text.
        /// </summary>
        public static void ShowError(string text)
        {
            Console.Error.WriteLine(text);
        }
    }
}

namespace LangStrResource
{
    /// <summary>
    /// Strings in the current language.
    /// </summary>
    public static class ModeBase
    {
        /// <summary>
        /// Answers the string for key in the current language, or text where there is none.
        /// </summary>
        public static string GetLangStrEx(string text, string key)
        {
            return text;
        }
    }
}

using System;
using System.Reflection;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using TallaRo.Data.Dialogs;
using System.Windows.Forms;

namespace BravaRex.Designers
{
  /// <summary>
  /// The main class of the Translator.
  /// </summary>
  public static class Translator
  {
    /// <summary>
    /// Represents callback method for custom string translation.
    /// </summary>
    public delegate void CustomTranslationCallback(String original, string context, out String result);

    /// <summary>
    /// Contains list of codes of available languages.
    /// </summary>
    public static List<String> LanguageCodes
    {
      get
      {
        // Each read asks the dialogs library for its current list, so it reflects only the packs
        // loaded so far.
        return TallaRo.Data.Dialogs.Translator.GetLanguageSymbols();
      }
    }

    /// <summary>
    /// Initializes the <see cref="Translator"/> class and preloads known language resources.
    /// </summary>
    static Translator()
    {
      // The resolver is registered before any language loading so that embedded helper libraries
      // can be resolved when the dialogs library is first touched.
      AssemblyLoader.Register();

      // Each pack is optional: a missing resource only makes TryLoadLanguage return false, and the
      // results are ignored, so the constructor never fails for lack of a pack.
      TryLoadLanguage("tr_en.tbf");
      TryLoadLanguage("tr_pl.tbf");
      TryLoadLanguage("tr_de.tbf");
      TryLoadLanguage("tr_ja.tbf");
      TryLoadLanguage("tr_zh_Hant.tbf");
      TryLoadLanguage("tr_zh_Hans.tbf");
    }

    /// <summary>
    /// Loads specified language file from embedded resources.
    /// </summary>
    /// <param name="fileName">The name of the file to be loaded.</param>
    /// <returns>true if file has been successfully loaded, false otherwise.</returns>
    private static Boolean TryLoadLanguage(String fileName)
    {
      // Resources are matched by file name suffix, since manifest names carry a namespace prefix;
      // the first match wins.
      string resource = Assembly.GetExecutingAssembly().GetManifestResourceNames().FirstOrDefault(f => f.EndsWith(fileName));
      if (resource == null)
        return false;

      using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resource))
      {
        if (stream == null)
          return false;

        return TallaRo.Data.Dialogs.Translator.LoadLanguageFromStream(stream, fileName);
      }
    }

    /// <summary>
    /// Selects the specified language by symbol.
    /// </summary>
    /// <param name="languageSymbol">The symbol of the language such as 'en' or 'pl'.</param>
    public static void SelectLanguage(String languageSymbol)
    {
      TallaRo.Data.Dialogs.Translator.SetLanguageBySymbol(languageSymbol);
    }

    /// <summary>
    /// Sets the custom translation callback.
    /// </summary>
    /// <param name="callback">A delegate to the instance of the callback method.</param>
    public static void SetCustomTranslationCallback(CustomTranslationCallback callback)
    {
      // Null is passed through to clear the callback; otherwise the delegate is wrapped in the
      // dialogs library's own delegate type.
      if (callback == null)
        TallaRo.Data.Dialogs.Translator.SetCustomTranslationCallback(null);
      else
        TallaRo.Data.Dialogs.Translator.SetCustomTranslationCallback(new TallaRo.Data.Dialogs.Translator.CustomTranslationCallback(callback.Invoke));
    }
  }
}

// Stand-in for the host dialogs library's translator (TallaRo.Data.Dialogs.Translator): reads
// language packs, selects one, and translates the stand-in dialogs' captions, a custom callback
// first. A pack is UTF-8 text, one "original=translation" a line; its symbol comes from the file
// name tr_XX.tbf.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace TallaRo.Data.Dialogs
{
    public static class Translator
    {
        public delegate void CustomTranslationCallback(string original, string context, out string result);

        static readonly Dictionary<string, Dictionary<string, string>> languages = new Dictionary<string, Dictionary<string, string>>();
        static Dictionary<string, string> language;
        static CustomTranslationCallback customTranslation;

        public static bool LoadLanguageFromStream(Stream stream, string fileName)
        {
            const string prefix = "tr_";
            var name = System.IO.Path.GetFileNameWithoutExtension(fileName);
            if (!name.StartsWith(prefix))
                return false;
            var pack = new Dictionary<string, string>();
            var reader = new StreamReader(stream, Encoding.UTF8);
            for (var line = reader.ReadLine(); line != null; line = reader.ReadLine())
            {
                int separator = line.IndexOf('=');
                if (separator > 0)
                    pack[line.Substring(0, separator)] = line.Substring(separator + 1);
            }
            languages[name.Substring(prefix.Length)] = pack;
            return true;
        }

        public static List<string> GetLanguageSymbols()
        {
            return languages.Keys.ToList();
        }

        public static void SetLanguageBySymbol(string symbol)
        {
            if (!languages.TryGetValue(symbol, out var pack))
                throw new ArgumentException("No language pack has the symbol '" + symbol + "'.", nameof(symbol));
            language = pack;
        }

        public static void SetCustomTranslationCallback(CustomTranslationCallback callback)
        {
            customTranslation = callback;
        }

        internal static string Translate(string original, string context)
        {
            string result = null;
            customTranslation?.Invoke(original, context, out result);
            if (result != null)
                return result;
            return language != null && language.TryGetValue(original, out result) ? result : original;
        }
    }
}

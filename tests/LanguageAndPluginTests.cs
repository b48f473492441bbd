/*
 * Checks the translator's embedded language packs and custom callback, and the loading of the
 * editor plugins embedded as resources. Translator settings are process-wide, so the language test
 * puts back English and clears the callback in a finally block before it checks the English
 * caption, and the CollectionBehavior attribute in Dialogs.cs makes this assembly run its tests
 * one at a time. The last test runs in a new application domain so that the loader there starts
 * with no plugin loaded.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using TallaRoStudio.Data;
using Xunit;

namespace BravaRex.Designers.Tests
{
    public class LanguageAndPluginTests
    {
        /// <summary>
        /// Opens a BoxDesigner and reads the text of its cancel button, which shows the translation
        /// in force when the dialog was made.
        /// </summary>
        static string CancelCaption()
        {
            string caption = null;
            using (var designer = new BoxDesigner())
                Dialogs.Close(designer.ShowDialog, false, form => caption = ((Control)form.CancelButton).Text);
            return caption;
        }

        [Fact]
        public void Embedded_language_packs_switch_the_captions_and_a_callback_overrides_them()
        {
            // Exactly English and Polish are expected to be embedded, in that order.
            Assert.Equal(new[] { "en", "pl" }, Translator.LanguageCodes);
            try
            {
                Translator.SelectLanguage("pl");
                Assert.Equal("Anuluj", CancelCaption());

                // The callback maps only "Cancel" and gives null for every other text; for
                // "Cancel" it is expected to win over the Polish pack's "Anuluj".
                Translator.SetCustomTranslationCallback((string original, string context, out string result) => result = original == "Cancel" ? "Zamknij" : null);
                Assert.Equal("Zamknij", CancelCaption());

                // Clearing the callback with null is expected to bring back the caption from the
                // pack.
                Translator.SetCustomTranslationCallback(null);
                Assert.Equal("Anuluj", CancelCaption());
            }
            finally
            {
                Translator.SetCustomTranslationCallback(null);
                Translator.SelectLanguage("en");
            }
            Assert.Equal("Cancel", CancelCaption());
        }

        [Fact]
        public void Embedded_editor_plugins_are_registered_before_the_first_designer()
        {
            // Making and disposing one designer is expected to be enough to register the plugins.
            new LocationDesigner().Dispose();
            var editors = DataHandlerManager.Instance.Editors;
            foreach (var name in new[] { "PluginSliderEditValue", "PluginEditCombo", "PluginListSelector" })
            {
                var assembly = AssemblyLoader.GetAssemblyFromResources(name);
                Assert.Equal(name, assembly.GetName().Name);
                // Each plugin assembly must back exactly one registered editor.
                Assert.Single(editors, editor => editor.Assembly == assembly);
            }
        }

        [Fact]
        public void Assembly_loader_serves_each_plugin_once_and_nothing_for_an_unknown_name()
        {
            var combo = AssemblyLoader.GetAssemblyFromResources("PluginEditCombo");
            // A second request for the same name gives the same Assembly object, and the lookup is
            // by assembly name, so the bare type name ListSelector finds nothing, just as an
            // unknown name does.
            Assert.Same(combo, AssemblyLoader.GetAssemblyFromResources("PluginEditCombo"));
            Assert.Null(AssemblyLoader.GetAssemblyFromResources("PluginMissing"));
            Assert.Null(AssemblyLoader.GetAssemblyFromResources("ListSelector"));
        }

        /// <summary>
        /// Runs in a new application domain, where no plugin has been loaded yet.
        /// </summary>
        static void LoadPluginByFullName()
        {
            // The loader is registered in this domain before Assembly.Load asks for the plugin by
            // its full display name.
            AssemblyLoader.Register();
            var assembly = Assembly.Load("PluginListSelector, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null");
            // Only the name string goes back to the calling domain, through SetData.
            AppDomain.CurrentDomain.SetData("loaded", assembly.FullName);
        }

        [Fact]
        public void Registered_loader_resolves_a_plugin_requested_by_full_name()
        {
            // The new domain copies the current setup so it finds the same test assemblies, and it
            // is unloaded in finally even when the callback throws.
            var domain = AppDomain.CreateDomain("resolve", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                domain.DoCallBack(LoadPluginByFullName);
                Assert.StartsWith("PluginListSelector, Version=1.0.0.0", (string)domain.GetData("loaded"));
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }
    }
}

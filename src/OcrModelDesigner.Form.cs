using TallaRo.Data.Dialogs.OcrEditors;
using Amr;
using System;
using System.ComponentModel.Design;
using System.Windows.Forms;
using type = Amr.Type;

namespace BravaRex.Designers
{
    // Designer class
    partial class OcrModelDesigner
    {
        /// <summary>
        /// Passes the model and the config to the plugin prior to showing
        /// the designer form.
        /// </summary>
        protected override void OnBeforeShowDialog()
        {
            base.OnBeforeShowDialog();
            // Without a cached model the trainer starts from a fresh empty OcrModel.
            Data editorData = this.model ?? type.Env.NewData("OcrModel");
            this.plugin.SetData(editorData, this.DefaultTitle);

            // An empty config counts as none, so the trainer keeps its defaults.
            if (this.configData is not null and not { Length: 0 })
            {
                // Set the config data
                this.plugin.SetAttribute("PLUGINCONFIG", "", this.configData);
            }
        }

        /// <summary>
        /// Method called when the user closes the dialog with the OK button.
        /// </summary>
        protected override void OnFormAccepted()
        {
            base.OnFormAccepted();
            var attribute = this.plugin.GetAttribute("PLUGINCONFIG");
            // Unlike the other designers the attribute is not null-checked, so a missing
            // PLUGINCONFIG attribute throws here.
            configData = attribute.Item2;
        }

        /// <summary>
        /// Displays the <see cref="Designer's"/> user interface modally.
        /// </summary>
        /// <param name="owner">An implementation of System.Windows.Forms.IWin32Window that will
        /// own the modal dialog box.</param>
        /// <returns>A <see cref="DialogResult"/> representing the result of the dialog.</returns>
        protected override DialogResult OpenPluginDialog(IWin32Window owner = null)
        {
            // An owner that is not a Control is not passed on, so the dialog then opens without one.
            return this.plugin.ShowDialog(owner as Control);
        }
    }
}

using Amr;
using BravaRex.Amr;
using System;
using type = Amr.Type;

namespace BravaRex.Designers
{
    partial class GoldenTemplateGrayDesigner
    {
        /// <summary>
        /// Passes the model and the config to the editor prior to showing
        /// the designer form.
        /// </summary>
        protected override void OnBeforeShowDialog()
        {
            base.OnBeforeShowDialog();
            // Without a cached model the editor starts from a fresh empty GrayGoldenTemplate.
            Data editorData = this.cachedModel ?? type.Env.NewData("GrayGoldenTemplate");
            this.editor.SetData(editorData, this.DefaultTitle);

            // An empty config counts as none, so the editor keeps its defaults.
            if (this.cachedConfig is not null and not { Length: 0 })
            {
                // Set the config data
                this.editor.SetAttribute("PLUGINCONFIG", "", this.cachedConfig);
            }
        }

        /// <summary>
        /// Method called when the user closes the dialog with the OK button.
        /// </summary>
        protected override void OnFormAccepted()
        {
            base.OnFormAccepted();
            this.editor.GetData();
            // Fetches the data first so the editor commits its state before the config is read
            // back.
            this.cachedConfig = this.editor.GetAttribute("PLUGINCONFIG")?.Item2;
        }
    }
}

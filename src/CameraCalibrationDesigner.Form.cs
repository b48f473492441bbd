using TallaRo.Data.Dialogs.CalibrationV2;
using Amr;
using System;
using type = Amr.Type;

namespace BravaRex.Designers
{
    // Designer class
    partial class CameraCalibrationDesigner
    {
        // The model used by the dialog
        private Data cachedRectificationMap;
        /// <summary>
        /// Holds the opaque plugin config; null or empty means the editor starts with its own
        /// defaults.
        /// </summary>
        private byte[] cachedConfig;

        /// <summary>
        /// Initialize the designer form.
        /// </summary>
        protected override void InitializeView()
        {
            base.InitializeView();

            // Create an data editor UI for this item
            Data editorData = this.cachedRectificationMap ?? type.Env.NewData("RectificationMap");
            // When no map was set, the editor gets a fresh empty RectificationMap so it always has
            // data to edit.
            this.editor.SetData(editorData, this.Title);

            // An empty buffer is treated like no config, so a zero-length file does not overwrite
            // the editor defaults.
            if (this.cachedConfig is not null and not { Length: 0 })
            {
                // Set the config data
                this.editor.SetAttribute("PLUGINCONFIG", "", this.cachedConfig);
            }

            // These attributes are set before InitializeView so the view is built with them in
            // effect.
            this.editor.SetAttribute("HMI_MODE", "true", null);
            // The flag is passed as lowercase text, "true" or "false", matching the value form
            // used for HMI_MODE.
            this.editor.SetAttribute("HIDE_ICON", this.HideIcon.ToString().ToLower(), null);

            // Must run after SetData and the attributes; the form read below exists only once the
            // view has been initialized.
            this.editor.InitializeView(null);

            // Transfer the form size and opening location
            if (this.isFirstShow)
            {
                // Only on the first showing is the form's own size and position copied, so later
                // moves by the user are not reset.
                this.StartPosition = this.Form.StartPosition;
                this.StartLocation = this.Form.Location;
                this.Size = this.Form.Size;

                this.isFirstShow = false;
            }
        }

        /// <summary>
        /// Method called when the user closes the dialog with the OK button.
        /// </summary>
        protected override void OnFormAccepted()
        {
            base.OnFormAccepted();
            // The data is fetched before reading the config so the editor commits its current
            // state first.
            this.editor.GetData();
            // Stores null when the editor reports no config, so a later save writes nothing.
            this.cachedConfig = this.editor.GetAttribute("PLUGINCONFIG")?.Item2;
        }
    }
}

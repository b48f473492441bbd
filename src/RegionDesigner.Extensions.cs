using System;
using dialogs = TallaRo.Data.Dialogs;
using converter = BravaRex.Amr.Convert;

namespace BravaRex.Designers
{
    // Represents a Region designer plugin
    public sealed partial class RegionDesigner
    {
        /// <summary>
        /// Called by the base class when the <see cref="Form"/> is closed by
        /// the user.
        /// </summary>
        protected override void OnFormAccepted()
        {
            // Replaces the stored region with what the editor holds; the Region setter throws if
            // the designer is already disposed.
            this.Region = converter.ToRegion(((this.Form as FP.Forms.DialogPluginForm).View as dialogs.PluginDialogEditRegions).GetData() as global::Amr.Data);
        }

        /// <summary>
        /// Called by the base class to pass output resources to the dialog.
        /// </summary>
        protected override void OnBeforeShowDialog()
        {
           base.OnBeforeShowDialog();

            // A null region is shown as a fresh empty Region rather than being converted.
            var data = this.Region != null ? converter.ToAmr(this.Region, false) : global::Amr.Type.Env.NewData("Region");

            ((this.Form as FP.Forms.DialogPluginForm).View as dialogs.IDataDialog).SetData(data, "Region");
        }
    }
}

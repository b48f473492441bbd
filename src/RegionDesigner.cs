using TallaRoStudio.Data;
using Amr;
using BravaRex.Amr;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;
using converter = BravaRex.Amr.Convert;

namespace BravaRex.Designers
{
    /// <summary>
    /// Represents an instance of a dialog for assigning regions.
    /// </summary>
    public sealed partial class RegionDesigner : Designer
    {
        /// <summary>
        /// Represents the edited region.
        /// </summary>
        private Region region;

        /// <summary>
        /// Represents the dialog window hosting the region editor.
        /// </summary>
        private Form pluginForm;

        /// <summary>
        /// Gets the <see cref="IDataDialog"/> that should be shown when
        /// the designer is activated.
        /// </summary>
        internal override object Editor => (Form as FP.Forms.DialogPluginForm).View;

        /// <summary>
        /// Gets the <see cref="Form"/> that should be displayed for
        /// this designer.
        /// </summary>
        protected override Form Form
        {
            get
            {
                if (this.pluginForm == null && !this.IsDisposing)
                {
                    this.pluginForm = FP.Forms.DialogPluginForm.GetDialog(
                        new TallaRo.Data.Dialogs.PluginDialogEditRegions(),
                        DefaultTitle);

                    InitializeForm();
                }

                return this.pluginForm;
            }
        }

        /// <summary>
        /// Gets or sets the message used in the dialog.
        /// </summary>
        public string Message
        {
            get
            {
                return (this.Editor as TallaRo.Data.Dialogs.PluginDialogEditRegions).Message;
            }
            set
            {
                (this.Editor as TallaRo.Data.Dialogs.PluginDialogEditRegions).Message = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether region selectors should be
        /// hidden.
        /// </summary>
        public bool HideSelectors
        {
            get
            {
                return (this.Editor as TallaRo.Data.Dialogs.PluginDialogEditRegions).HideSelectors;
            }
            set
            {
                (this.Editor as TallaRo.Data.Dialogs.PluginDialogEditRegions).HideSelectors = value;
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="Region"/> for this
        /// <see cref="RegionDesigner"/>.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Region Region
        {
            get
            {
                this.AssertIsDisposed();
                return this.region;
            }
            set
            {
                this.AssertIsDisposed();
                this.region = value;
            }
        }

        /// <summary>
        /// Gets the default title for the <see cref="Designer"/>.
        /// </summary>
        protected override string DefaultTitle => "Region";

        /// <summary>
        /// Designer class constructor.
        /// </summary>
        static RegionDesigner()
        { }

        /// <summary>
        /// Creates a new <see cref="RegionDesigner"/>.
        /// </summary>
        /// <param name="container">A <see cref="IContainer"/> that represents the container
        /// for the component.</param>
        public RegionDesigner(IContainer container)
            : base(container)
        { }

        /// <summary>
        /// Creates a new <see cref="RegionDesigner"/>.
        /// </summary>
        public RegionDesigner()
            : base(null)
        { }
    }
}

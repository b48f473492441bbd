using TallaRo.Data.Dialogs;

namespace BravaRex.Designers
{
    public abstract partial class ShapeDesignerBase : Designer
    {
        /// <summary>
        /// Represents the dialog window hosting the shape editor.
        /// </summary>
        private System.Windows.Forms.Form pluginForm;

        /// <summary>
        /// Gets the <see cref="IDataDialog"/> that should be shown when
        /// the designer is activated.
        /// </summary>
        internal override object Editor => (Form as FP.Forms.DialogPluginForm).View;

        /// <summary>
        /// Gets the <see cref="Form"/> that should be displayed for
        /// this designer.
        /// </summary>
        protected override System.Windows.Forms.Form Form
        {
            // The window is created lazily on first access, and InitializeForm runs only once,
            // together with creation.
            get
            {
                // After disposal has started this returns null instead of creating a new window.
                if (this.pluginForm == null && !this.IsDisposing)
                {
                    this.pluginForm = FP.Forms.DialogPluginForm.GetDialog(
                        new ShapeDesigner(),
                        DefaultTitle);

                    // Runs after the field is assigned, so any Form access during setup gets the
                    // same window and does not recurse.
                    InitializeForm();
                }

                return this.pluginForm;
            }
        }

        /// <summary>
        /// Represents the message that is displayed for the user
        /// </summary>
        public string Message
        {
            get
            {
                // Reading this creates the editor window if it does not exist yet.
                return (this.Editor as ShapeDesigner).Message;
            }
            set
            {
                (this.Editor as ShapeDesigner).Message = value;
            }
        }

        /// <summary>
        /// Represents whether a region selector should be present over the ShapeDesigner
        /// </summary>
        public bool HideSelectors
        {
            get
            {
                // Also creates the window on first access; after disposal Editor cannot be reached
                // and this throws.
                return (this.Editor as ShapeDesigner).HideSelectors;
            }
            set
            {
                (this.Editor as ShapeDesigner).HideSelectors = value;
            }
        }

        /// <summary>
        /// Creates a new <see cref="ShapeDesignerBase"/>.
        /// </summary>
        /// <param name="container">A container that represents the container
        /// for the component.</param>
        public ShapeDesignerBase(System.ComponentModel.IContainer container)
            : base(container)
        { }
    }

}

using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using converter = BravaRex.Amr.Convert;

namespace BravaRex.Designers
{
    /// <summary>
    /// Represents an instance of a dialog for assigning a SegmentFittingField.
    /// </summary>
    public sealed class SegmentFittingFieldDesigner : CustomSystemDesigner
    {
        /// <summary>
        /// Represents the SegmentFittingField
        /// </summary>
        private SegmentFittingField m_SegmentFittingField;

        /// <summary>
        /// Represents the SegmentFittingField value used for the designer
        /// </summary>
#pragma warning disable CS1591
        public SegmentFittingField SegmentFittingField
#pragma warning restore CS1591
        {
            get
            {
                // Throws once the designer has been disposed.
                AssertIsDisposed();
                return m_SegmentFittingField;
            }
            set
            {
                AssertIsDisposed();
                m_SegmentFittingField = value;
            }
        }

        /// <inheritdoc/>
#pragma warning disable CS1591
        protected override string DefaultTitle => "SegmentFittingField";
#pragma warning restore CS1591


        /// <summary>
        /// Creates a new designer that has the specified container.
        /// </summary>
        /// <param name="container">Container for which <see cref="SegmentFittingFieldDesigner"/> should be initialized.</param>
        public SegmentFittingFieldDesigner(IContainer container) : base(container)
        { }

        /// <summary>
        /// Initializes an instance of the designer with default settings.
        /// </summary>
        public SegmentFittingFieldDesigner() : this(null)
        { }

        /// <summary>
        /// Save SegmentFittingField to class
        /// </summary>
        protected override void OnFormAccepted()
        {
            // The stored field is replaced on OK only; a cancel leaves it unchanged.
            this.SegmentFittingField = converter.ToSegmentFittingField((Editor as TallaRo.Data.Dialogs.IDataDialog).GetData() as global::Amr.Data, true);
        }

        /// <summary>
        /// Load the SegmentFittingField
        /// </summary>
        protected override void OnBeforeShowDialog()
        {
            // Runs after the base preparation, so the editor shows the current field on every
            // opening.
            base.OnBeforeShowDialog();

            (Editor as TallaRo.Data.Dialogs.IDataDialog).SetData(converter.ToAmr(this.SegmentFittingField, false), Title);
        }

    }
}

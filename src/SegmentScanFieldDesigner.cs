using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using converter = BravaRex.Amr.Convert;

namespace BravaRex.Designers
{
    /// <summary>
    /// Represents an instance of a dialog for assigning a SegmentScanField.
    /// </summary>
    public sealed class SegmentScanFieldDesigner : CustomSystemDesigner
    {
        /// <summary>
        /// Represents the SegmentScanField
        /// </summary>
        private SegmentScanField m_SegmentScanField;

        /// <summary>
        /// Represents the SegmentScanField value used for the designer
        /// </summary>
#pragma warning disable CS1591
        public SegmentScanField SegmentScanField
#pragma warning restore CS1591
        {
            get
            {
                // Throws once the designer has been disposed.
                AssertIsDisposed();
                return m_SegmentScanField;
            }
            set
            {
                AssertIsDisposed();
                m_SegmentScanField = value;
            }
        }

        /// <inheritdoc/>
#pragma warning disable CS1591
        protected override string DefaultTitle => "SegmentScanField";
#pragma warning restore CS1591

        /// <summary>
        /// Creates a new designer that has the specified container.
        /// </summary>
        /// <param name="container">Container for which the <see cref="SegmentScanFieldDesigner"/> should be initialized.</param>
        public SegmentScanFieldDesigner(IContainer container) : base(container)
        { }

        /// <summary>
        /// Initializes an instance of the designer with default settings.
        /// </summary>
        public SegmentScanFieldDesigner() : this(null)
        { }

        /// <summary>
        /// Save SegmentScanField to class
        /// </summary>
        protected override void OnFormAccepted()
        {
            // The stored field is replaced on OK only; a cancel leaves it unchanged.
            this.SegmentScanField = converter.ToSegmentScanField((Editor as TallaRo.Data.Dialogs.IDataDialog).GetData() as global::Amr.Data, true);
        }

        /// <summary>
        /// Load the SegmentScanField
        /// </summary>
        protected override void OnBeforeShowDialog()
        {
            // Runs after the base preparation, so the editor shows the current field on every
            // opening.
            base.OnBeforeShowDialog();

            (Editor as TallaRo.Data.Dialogs.IDataDialog).SetData(converter.ToAmr(this.SegmentScanField, false), Title);
        }

    }
}

using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Linq;
using converter = BravaRex.Amr.Convert;
using Amr;

namespace BravaRex.Designers
{
    /// <summary>
    /// Represents an instance of a dialog for assigning an array of SegmentScanField.
    /// </summary>
    public sealed class SegmentScanFieldArrayDesigner : CustomSystemDesigner
    {
        /// <summary>
        /// Represents the SegmentScanField array
        /// </summary>
        private readonly List<SegmentScanField> m_SegmentScanFieldArray;

        /// <summary>
        /// Represents the SegmentScanField array used for the designer
        /// </summary>
#pragma warning disable CS1591
        public SegmentScanField[] SegmentScanFieldArray
#pragma warning restore CS1591
        {
            get
            {
                AssertIsDisposed();
                // Returns a copy; editing the returned array does not change the designer.
                return m_SegmentScanFieldArray.ToArray();
            }
            set
            {
                AssertIsDisposed();
                // Cleared first, so a null or empty value leaves the designer with no fields.
                m_SegmentScanFieldArray.Clear();
                if (value != null && value.Any())
                {
                    m_SegmentScanFieldArray.AddRange(value);
                }
            }
        }

        /// <inheritdoc/>
#pragma warning disable CS1591
        protected override string DefaultTitle => "SegmentScanField Array";
#pragma warning restore CS1591

        /// <summary>
        /// Creates a new designer that has the specified container.
        /// </summary>
        /// <param name="container">Container for which the <see cref="SegmentScanFieldArrayDesigner"/> should be initialized.</param>
        public SegmentScanFieldArrayDesigner(IContainer container)
            : base(container)
        {
            // Created once and never replaced; the accept handler fills this same list.
            m_SegmentScanFieldArray = new List<SegmentScanField>();
        }

        /// <summary>
        /// Initializes an instance of the designer with default settings.
        /// </summary>
        public SegmentScanFieldArrayDesigner()
            : this(null)
        { }

        /// <summary>
        /// Save SegmentScanField to class
        /// </summary>
        protected override void OnFormAccepted()
        {
            // The converter writes into the existing list, so the getter reflects the accepted
            // result.
            converter.ToSegmentScanFieldList((Editor as TallaRo.Data.Dialogs.IDataDialog).GetData() as Data, true, m_SegmentScanFieldArray);
        }

        /// <summary>
        /// Load the SegmentScanField
        /// </summary>
        protected override void OnBeforeShowDialog()
        {
            // Runs after the base preparation; the current list contents are sent to the editor.
            base.OnBeforeShowDialog();

            (Editor as TallaRo.Data.Dialogs.IDataDialog).SetData(converter.ToAmr(m_SegmentScanFieldArray, false), Title);
        }
    }
}

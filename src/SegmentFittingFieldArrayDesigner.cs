using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Linq;
using converter = BravaRex.Amr.Convert;
using Amr;

namespace BravaRex.Designers
{
    /// <summary>
    /// Represents an instance of a dialog for assigning an array of SegmentFittingField.
    /// </summary>
    public sealed class SegmentFittingFieldArrayDesigner : CustomSystemDesigner
    {
        /// <summary>
        /// Represents the SegmentFittingField array
        /// </summary>
        private readonly List<SegmentFittingField> m_SegmentFittingFieldArray;

        /// <summary>
        /// Represents the SegmentFittingField array used for the designer
        /// </summary>
#pragma warning disable CS1591
        public SegmentFittingField[] SegmentFittingFieldArray
#pragma warning restore CS1591
        {
            get
            {
                AssertIsDisposed();
                // Returns a copy; editing the returned array does not change the designer.
                return m_SegmentFittingFieldArray.ToArray();
            }
            set
            {
                AssertIsDisposed();
                // Cleared first, so a null or empty value leaves the designer with no fields.
                m_SegmentFittingFieldArray.Clear();
                if (value != null && value.Any())
                {
                    m_SegmentFittingFieldArray.AddRange(value);
                }
            }
        }

        /// <inheritdoc/>
#pragma warning disable CS1591
        protected override string DefaultTitle => "SegmentFittingField Array";
#pragma warning restore CS1591


        /// <summary>
        /// Creates a new designer that has the specified container.
        /// </summary>
        /// <param name="container">Container for which <see cref="SegmentFittingFieldArrayDesigner"/> should be initialized.</param>
        public SegmentFittingFieldArrayDesigner(IContainer container)
            : base(container)
        {
            // Created once and never replaced; the accept handler fills this same list.
            m_SegmentFittingFieldArray = new List<SegmentFittingField>();
        }

        /// <summary>
        /// Initializes an instance of the designer with default settings.
        /// </summary>
        public SegmentFittingFieldArrayDesigner()
            : this(null)
        { }

        /// <summary>
        /// Save SegmentFittingField to class
        /// </summary>
        protected override void OnFormAccepted()
        {
            // The converter writes into the existing list, so the getter reflects the accepted
            // result.
            converter.ToSegmentFittingFieldList((Editor as TallaRo.Data.Dialogs.IDataDialog).GetData() as Data, true, m_SegmentFittingFieldArray);
        }

        /// <summary>
        /// Load the SegmentFittingField
        /// </summary>
        protected override void OnBeforeShowDialog()
        {
            // Runs after the base preparation; the current list contents are sent to the editor.
            base.OnBeforeShowDialog();

            (Editor as TallaRo.Data.Dialogs.IDataDialog).SetData(converter.ToAmr(m_SegmentFittingFieldArray, false), Title);
        }
    }
}

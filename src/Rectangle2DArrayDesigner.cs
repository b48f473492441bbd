using Amr;
using BravaRex.Amr;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Linq;
using converter = BravaRex.Amr.Convert;

namespace BravaRex.Designers
{
    /// <summary>
    /// Represents an instance of a dialog for assigning an array of Rectangle2D.
    /// </summary>
    public sealed class Rectangle2DArrayDesigner : CustomSystemDesigner
    {
        /// <summary>
        /// Represents the rectangle2D
        /// </summary>
        private readonly List<Rectangle2D> m_Rectangle2DArray;

        /// <summary>
        /// Represents the Rectangle2D value used for the designer
        /// </summary>
#pragma warning disable CS1591
        public Rectangle2D[] Rectangle2DArray
#pragma warning restore CS1591
        {
            get
            {
                AssertIsDisposed();
                // Returns a copy; editing the returned array does not change the designer.
                return m_Rectangle2DArray.ToArray();
            }
            set
            {
                AssertIsDisposed();
                // Cleared first, so a null or empty value leaves the designer with no rectangles.
                m_Rectangle2DArray.Clear();
                if (value != null && value.Any())
                {
                    m_Rectangle2DArray.AddRange(value);
                }
            }
        }

        /// <inheritdoc/>
#pragma warning disable CS1591
        protected override string DefaultTitle => "Rectangle2D Array";
#pragma warning restore CS1591

        /// <summary>
        /// Creates a new designer that has the specified container.
        /// </summary>
        /// <param name="container">Container for which the <see cref="Rectangle2DArrayDesigner"/> should be initialized.</param>
        public Rectangle2DArrayDesigner(IContainer container)
            : base(container)
        {
            // The list is created once and never replaced; the accept handler fills it in place.
            m_Rectangle2DArray = new List<Rectangle2D>();
        }

        /// <summary>
        /// Initializes an instance of the designer with default settings.
        /// </summary>
        public Rectangle2DArrayDesigner()
            : this(null)
        { }

        /// <summary>
        /// Save Rectangle2D to class
        /// </summary>
        protected override void OnFormAccepted()
        {
            // The converter writes into the existing list, so the property getter reflects the
            // accepted result.
            converter.ToRectangle2DList((Editor as TallaRo.Data.Dialogs.IDataDialog).GetData() as Data, true, m_Rectangle2DArray);
        }

        /// <summary>
        /// Load the Rectangle2D
        /// </summary>
        protected override void OnBeforeShowDialog()
        {
            // Runs after the base preparation; the current list contents are sent to the editor.
            base.OnBeforeShowDialog();

            (Editor as TallaRo.Data.Dialogs.IDataDialog).SetData(converter.ToAmr(m_Rectangle2DArray, false), Title);
        }
    }
}

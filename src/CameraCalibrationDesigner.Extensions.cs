using Amr;
using BravaRex.Amr;
using System;
using System.Linq;
using System.Windows.Forms;
using type = Amr.Type;
using convert = BravaRex.Amr.Convert;

namespace BravaRex.Designers
{
    partial class CameraCalibrationDesigner
    {
        /// <summary>
        /// Retrieves a <see cref="RectificationMap"/> model from the dialog.
        /// </summary>
        /// <returns>Return null if the training is unsuccessful or was
        /// cancelled.</returns>
        public RectificationMap GetRectificationMap()
        {
            // Throws once the designer has been disposed, because the form reached below belongs
            // to the released plugin.
            AssertIsDisposed();

            // Ensure that the dialog was accepted.
            if (this.Form.DialogResult != DialogResult.OK)
            {
                // A cancelled or closed dialog yields null, even if the editor holds edited data.
                return null;
            }

            // A null is also returned when the editor holds no data of the expected type.
            return (this.editor.GetData() is Data data) ?
                data.ToRectificationMap(true) :
                null;
        }

        /// <summary>
        /// Initializes the dialog with a <see cref="RectificationMap"/> model.
        /// </summary>
        /// <param name="newMap">The new <see cref="RectificationMap"/> to use with the dialog.</param>
        public void SetRectificationMap(RectificationMap newMap)
        {
            AssertIsDisposed();
            // The model is converted now and cached; the editor only receives it when the view is
            // initialized. A null map is not guarded here.
            this.cachedRectificationMap = newMap.ToAmr(true);
        }
    }
}

using System;
using System.Linq;
using System.Windows.Forms;
using type = Amr.Type;
using BravaRex.Amr;
using convert = BravaRex.Amr.Convert;

namespace BravaRex.Designers
{
    partial class GoldenTemplateEdgesDesigner
    {
        /// <summary>
        /// Retrieves a <see cref="EdgeGoldenTemplate"/> model from the dialog.
        /// </summary>
        /// <returns>Return null if the training is unsuccessful or was
        /// cancelled.</returns>
        public EdgeGoldenTemplate GetGoldenTemplateModel()
        {
            // Throws after disposal, since the editor window has been released by then.
            AssertIsDisposed();

            // Ensure that the dialog was accepted.
            if (this.editor.DialogResult != DialogResult.OK)
            {
                // Null on cancel, regardless of what the editor holds.
                return null;
            }

            // Null as well when the editor returns no data of the expected type.
            return (this.editor.GetData() is global::Amr.Data data) ?
                data.ToEdgeGoldenTemplate(true) :
                null;
        }

        /// <summary>
        /// Initializes the dialog with a <see cref="EdgeGoldenTemplate"/> model.
        /// </summary>
        /// <param name="newModel">The new <see cref="EdgeGoldenTemplate"/> to use with the dialog.</param>
        public void SetGoldenTemplateModel(EdgeGoldenTemplate newModel)
        {
            this.AssertIsDisposed();
            // Converted and cached now; passed to the editor only just before the next showing. A
            // null model is not guarded.
            this.cachedModel = newModel.ToAmr(true);
        }
    }
}

using TallaRoStudio.Data;
using Amr;
using BravaRex.Amr;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using type = Amr.Type;
using convert = BravaRex.Amr.Convert;

namespace BravaRex.Designers
{
    partial class OcrModelDesigner
    {
        /// <summary>
        /// Retrieves a <see cref="OcrModel"/> model from the dialog.
        /// </summary>
        /// <returns>Return null if the training is unsuccessful or was
        /// cancelled.</returns>
        public OcrModel GetOcrModel()
        {
            // Throws after disposal, since the trainer has been released by then.
            AssertIsDisposed();

            // Ensure that the dialog was accepted.
            if (this.form.DialogResult != DialogResult.OK)
            {
                // Null on cancel even if training produced data.
                return null;
            }

            // Null as well when the trainer holds no data of the expected type.
            return (this.plugin.GetData() is Data data) ?
                data.ToOcrModel(true) :
                null;
        }

        /// <summary>
        /// Initializes the dialog with a <see cref="OcrModel"/> model.
        /// </summary>
        /// <param name="newModel">The new <see cref="OcrModel"/> to use with the dialog.</param>
        public void SetOcrModel(OcrModel newModel)
        {
            AssertIsDisposed();
            // Converted and cached now; handed to the trainer only before the next showing. A null
            // model is not guarded.
            this.model = newModel.ToAmr(true);
        }

        /// <summary>
        /// Called by the base class to determine if resources need to be added
        /// to the <see cref="Designer"/>.
        /// </summary>
        /// <param name="resources">A <see cref="List{DataResource}"/> to add custom
        /// resources to.</param>
        internal override void OnPopulateResources(List<IDataResource> resources)
        {
            base.OnPopulateResources(resources);

            // With no regions set, no region resource is added and the list passed in is left as
            // the base class filled it.
            if (this.regions is null)
            {
                return;
            }

            // A new resource is built on each call, so it reflects the regions as they are at that
            // moment.
            this.regionsResource = new RegionArrayResource();
            this.regionsResource.RegionArray = new global::Amr.List("Region");
            foreach (var region in this.regions)
            {
                // Regions are converted one by one, in list order, into the list of type "Region".
                this.regionsResource.RegionArray.Add(region.ToAmr(true));
            }
            resources.Add(this.regionsResource);
        }
    }
}

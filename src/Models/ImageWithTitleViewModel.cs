/*
 * Carries the base module view data together with the search records that the
 * LibraryImageWithTitle view lists.
 */
using GALREVAN.Framework.MvcModules;
using GALREVAN.SLibrary.Business.Model;
using System.Collections.Generic;

namespace GALREVAN.OPACModules.LibraryImageWithTitle.Models
{
    public class ImageWithTitleViewModel : ModuleViewModel
    {
        public ImageWithTitleViewModel() : base()
        {
        }
        public List<LibraryFilenetRecordSearchDocument> FilenetRecords { get; set; }
    }
}

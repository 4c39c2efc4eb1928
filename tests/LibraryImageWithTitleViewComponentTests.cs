/*
 * Checks that the image-with-title component lists the eight oldest filenet-record records in the
 * configured collections. Each case runs it on twelve records through the in-memory search service
 * and compares the ids in the model's record URLs.
 */
using Microsoft.AspNetCore.Mvc.ViewComponents;
using GALREVAN.OPACMVC;
using GALREVAN.OPACModules.LibraryImageWithTitle.Components;
using GALREVAN.OPACModules.LibraryImageWithTitle.Models;
using GALREVAN.SLibrary.Business.Model;
using GALREVAN.SLibrary.Business.SearchServices;

namespace GALREVAN.OPACModules.LibraryImageWithTitle.Tests
{
    [TestClass]
    public class LibraryImageWithTitleViewComponentTests
    {
        /// <summary>
        /// The " Maps " case expects only the six maps records, so codes are trimmed and matched
        /// case-insensitively. With no codes, nothing is filtered by category, so record 10
        /// appears. In the last case, ';' and ',' both separate codes and empty entries are
        /// skipped.
        /// </summary>
        [TestMethod]
        [DataRow("{\"CollectionCodes\":\" Maps \"}", "8,7,5,4,2,1")]
        [DataRow("{}", "10,9,8,7,6,5,4,3")]
        [DataRow("{\"CollectionCodes\":\" Maps;;photos,\"}", "9,8,7,6,5,4,3,2")]
        public async Task ShowsTheOldestEightRecordsOfTheCollections(string moduleConfig, string expectedIds)
        {
            // Higher ids are older; 10 is in no collection, 11 of another type.
            var records = Enumerable.Range(0, 12).Select(i => new LibraryFilenetRecordSearchDocument($"{i}", "", "", i < 11 ? "filenet-record" : "other", [i == 10 ? "none" : i % 3 == 0 ? "photos" : "maps"], DateTime.Today.AddDays(-i))).ToList();
            var component = new LibraryImageWithTitleViewComponent(null, null, null, new InMemoryRecordSearchService(records), new TenantSettings());

            var result = (ViewViewComponentResult)await component.InvokeAsync("{\"ModuleConfig\":" + moduleConfig + "}");

            var urls = ((ImageWithTitleViewModel)result.ViewData.Model).FilenetRecords.Select(r => r.RecordUrl);
            // Each RecordUrl is expected as "/filenet-record/{Id}", so removing that prefix leaves
            // only the ids.
            Assert.AreEqual(expectedIds, string.Join(",", urls).Replace("/filenet-record/", ""));
        }
    }
}

/*
 * Renders a module showing up to eight "filenet-record" documents, filtered by collection codes
 * taken from the module's configuration. InvokeAsync first runs the base Process to get the module
 * view model and reads the codes from it. It then builds a category filter, queries the first page
 * sorted ascending by CreateOnDate, and sets each record's URL. Finally it maps the module model
 * into ImageWithTitleViewModel and renders the resolved view.
 */
using Microsoft.AspNetCore.Mvc;
using GALREVAN.Framework.MvcModules;
using GALREVAN.FileManagementService.Models;
using GALREVAN.OPACMVC;
using GALREVAN.OPACModules.LibraryImageWithTitle.Models;
using GALREVAN.PortalModules.Base.Business;
using GALREVAN.SLibrary.Business.Model;
using GALREVAN.SLibrary.Business.SearchServices;
using System;
using System.Linq;
using System.Threading.Tasks;
using Weikio.PluginFramework.Abstractions;
using System.Collections.Generic;
using GALREVAN.Framework.Common;

namespace GALREVAN.OPACModules.LibraryImageWithTitle.Components
{
    public class LibraryImageWithTitleViewComponent : BaseModuleComponent
    {
        private readonly ILibraryRecordSearchService _searchService;
        public LibraryImageWithTitleViewComponent(IServiceProvider serviceProvider, IPluginCatalog pluginCatalog, IPortalSettingService portalSettingService, ILibraryRecordSearchService searchService, TenantSettings tenantSetting) : base(serviceProvider, pluginCatalog, portalSettingService, tenantSetting)
        {
            _searchService = searchService;
        }
        public override async Task<IViewComponentResult> InvokeAsync(string moduleViewModel)
        {
            var viewModel = await Process(moduleViewModel);
            // Codes are split on commas or semicolons and empty pieces are dropped, so "Maps;
            // Books,," gives "Maps" and " Books". Spaces are trimmed later, in BuildFieldFilters.
            // A missing setting falls back to "" and yields no codes.
            var collectionCodes = GetMetaFieldValue<string>(viewModel.ModuleConfig, "CollectionCodes", "").Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
            var applicationId = GetApplicationId();
            // A null Content falls back to an empty list, so the loop and ToList below still run
            // and the view gets zero records.
            var records = (await _searchService.FilterAsync(applicationId, new FileSearchQueryModel
            {
                CurrentPage = 1,
                PageSize = 8,
                Type = "filenet-record",
                Property = BuildFieldFilters(collectionCodes),
                ApplicationId = applicationId,
                Sort = "+CreateOnDate",
            })).Content ?? new List<LibraryFilenetRecordSearchDocument>();

            foreach (var item in records)
            {
                // URLs are set on the record objects before mapping, so the view receives ready
                // links.
                item.RecordUrl = item.BuildRecordUrl("filenet-record");
            }
            // The mapping copies only the base module fields, so the records are attached
            // afterwards.
            var modelView = AutoMapperUtils.AutoMap<ModuleViewModel, ImageWithTitleViewModel>(viewModel);
            modelView.FilenetRecords = records.ToList();
            var view = GetViewPath(viewModel, "LibraryImageWithTitle", "LibraryImageWithTitle.cshtml");
            return View(view, modelView);
        }

        /// <summary>
        /// The codes are trimmed, lower-cased and joined by commas under one AllCategories key; no
        /// codes give an empty filter.
        /// </summary>
        private Dictionary<string, string> BuildFieldFilters(IEnumerable<string> collectionCodes)
        {
            Dictionary<string, string> result = new();

            // For example, "Maps" and " Books" become "maps,books".
            if (collectionCodes.Any())
                result.Add("AllCategories", string.Join(",", collectionCodes.Select(x => x.Trim().ToLower())));

            return result;
        }

    }
}

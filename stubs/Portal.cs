// Stand-in for the portal's framework and record search.
using System.Text.Json;
using Microsoft.AspNetCore.Mvc;
using GALREVAN.FileManagementService.Models;
using GALREVAN.OPACMVC;
using GALREVAN.PortalModules.Base.Business;
using GALREVAN.SLibrary.Business.Model;
using Weikio.PluginFramework.Abstractions;

namespace Weikio.PluginFramework.Abstractions
{
    /// <summary>
    /// Weikio's IPluginCatalog declares members for initializing the catalog and looking up
    /// plugins. This one declares none, and PluginCatalog does nothing.
    /// </summary>
    public interface IPluginCatalog { }
    public class PluginCatalog : IPluginCatalog { }
}

namespace GALREVAN.PortalModules.Base.Business
{
    public interface IPortalSettingService { }
    public class PortalSettingService : IPortalSettingService { }
}

namespace GALREVAN.OPACMVC
{
    public class TenantSettings { public string ApplicationId { get; set; } }
}

namespace GALREVAN.Framework.Common
{
    public static class AutoMapperUtils
    {
        public static TDest AutoMap<TSource, TDest>(TSource source) => JsonSerializer.Deserialize<TDest>(JsonSerializer.Serialize(source));
    }
}

namespace GALREVAN.Framework.MvcModules
{
    public class ModuleViewModel { public Dictionary<string, JsonElement> ModuleConfig { get; set; } }

    public abstract class BaseModuleComponent(IServiceProvider serviceProvider, IPluginCatalog pluginCatalog, IPortalSettingService portalSettingService, TenantSettings tenantSettings) : ViewComponent
    {
        public abstract Task<IViewComponentResult> InvokeAsync(string moduleViewModel);
        protected Task<ModuleViewModel> Process(string moduleViewModel) => Task.FromResult(JsonSerializer.Deserialize<ModuleViewModel>(moduleViewModel));
        protected T GetMetaFieldValue<T>(Dictionary<string, JsonElement> config, string name, T defaultValue) => config.TryGetValue(name, out var value) ? value.Deserialize<T>() : defaultValue;
        protected string GetApplicationId() => tenantSettings.ApplicationId;
        protected string GetViewPath(ModuleViewModel viewModel, string moduleName, string viewName) => $"~/Views/{moduleName}/{viewName}";
    }
}

namespace GALREVAN.FileManagementService.Models
{
    public class FileSearchQueryModel
    {
        public int CurrentPage, PageSize;
        public string Type, ApplicationId, Sort;
        public Dictionary<string, string> Property;
    }
}

namespace GALREVAN.SLibrary.Business.Model
{
    public record LibraryFilenetRecordSearchDocument(string Id, string Title, string ImageUrl, string Type, string[] AllCategories, DateTime CreateOnDate)
    {
        public string RecordUrl { get; set; }
        public string BuildRecordUrl(string type) => $"/{type}/{Id}";
    }
}

namespace GALREVAN.SLibrary.Business.SearchServices
{
    public record SearchResult(List<LibraryFilenetRecordSearchDocument> Content);

    public interface ILibraryRecordSearchService
    {
        Task<SearchResult> FilterAsync(string applicationId, FileSearchQueryModel query);
    }

    public class InMemoryRecordSearchService(List<LibraryFilenetRecordSearchDocument> records) : ILibraryRecordSearchService
    {
        public Task<SearchResult> FilterAsync(string applicationId, FileSearchQueryModel query)
        {
            var matches = records.Where(r => r.Type == query.Type && query.Property.Values.All(codes => codes.Split(',').Intersect(r.AllCategories).Any()));
            var sortBy = typeof(LibraryFilenetRecordSearchDocument).GetProperty(query.Sort[1..]);
            matches = query.Sort[0] == '-' ? matches.OrderByDescending(sortBy.GetValue) : matches.OrderBy(sortBy.GetValue);
            return Task.FromResult(new SearchResult(matches.Skip((query.CurrentPage - 1) * query.PageSize).Take(query.PageSize).ToList()));
        }
    }
}

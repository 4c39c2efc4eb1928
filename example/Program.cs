/*
 * Starts a Razor Pages web app that serves record searches from an in-memory list read from a JSON
 * file, with the portal services registered as empty singletons.
 */
using System.Text.Json;
using GALREVAN.OPACMVC;
using GALREVAN.PortalModules.Base.Business;
using GALREVAN.SLibrary.Business.Model;
using GALREVAN.SLibrary.Business.SearchServices;
using Weikio.PluginFramework.Abstractions;

var builder = WebApplication.CreateBuilder(args);
// The file path comes from the "records" configuration key. If that key is missing,
// File.ReadAllText gets null and throws at startup.
var records = JsonSerializer.Deserialize<List<LibraryFilenetRecordSearchDocument>>(File.ReadAllText(builder.Configuration["records"]));
builder.Services.AddSingleton<IPluginCatalog, PluginCatalog>()
    .AddSingleton<IPortalSettingService, PortalSettingService>()
    .AddSingleton(new TenantSettings { ApplicationId = "example" })
    .AddSingleton<ILibraryRecordSearchService>(new InMemoryRecordSearchService(records))
    .AddRazorPages();
var app = builder.Build();
app.MapRazorPages();
app.Run();

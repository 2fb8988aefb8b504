// Stand-in for the product's server: hosts the code-first gRPC service IFlexiCRMService with
// gRPC-Web (the client's channel speaks it, as Mono's HttpClient has no HTTP/2) over the MariaDB
// database dbo, which it creates from schema.sql when that is empty. The address comes from "Urls"
// in appsettings.json or --urls, the database from ConnectionStrings:Crm.
using System.Runtime.CompilerServices;
using CrmServer;
using FlexiCRMService;
using Grpc.AspNetCore.Web;
using ProtoBuf.Grpc.Server;
using ProtoBuf.Meta;

var builder = WebApplication.CreateBuilder(new WebApplicationOptions
{
    Args = args,
    // appsettings.json and schema.sql are found beside the dll wherever the process is started from.
    ContentRootPath = AppContext.BaseDirectory,
});

// The client's wire format (DataSetPager.ConfigureProxy): tags inferred from member names, objects
// made without running a constructor (the message records have no parameterless one). Set before
// any service is bound.
RuntimeTypeModel.Default.InferTagFromNameDefault = true;
RuntimeTypeModel.Default.SetDefaultFactory(typeof(WireModel).GetMethod(nameof(WireModel.ObjectMaker))!);

builder.Services.AddSingleton(new Db(builder.Configuration.GetConnectionString("Crm")!));
builder.Services.AddHttpContextAccessor();
// The vendor's auth and virtual-token services (CloudSigning in appsettings.json).
builder.Services.AddSingleton(new CloudSigning(builder.Configuration.GetSection("CloudSigning").Get<CloudSigningOptions>() ?? new()));
builder.Services.AddScoped<Records>();
builder.Services.AddCodeFirstGrpc(options =>
{
    options.MaxReceiveMessageSize = FlexiCRMServiceLimits.MaxMessageSize;
    options.MaxSendMessageSize = FlexiCRMServiceLimits.MaxMessageSize;
    options.Interceptors.Add<SessionInterceptor>();
});

var app = builder.Build();
await app.Services.GetRequiredService<Db>().EnsureSchema(Path.Combine(AppContext.BaseDirectory, app.Configuration["SchemaFile"] ?? "schema.sql"));
// Tables added since the first schema, for databases made before them (idempotent).
await using (var connection = await app.Services.GetRequiredService<Db>().Open())
    await Db.Exec(connection, null, await File.ReadAllTextAsync(Path.Combine(AppContext.BaseDirectory, "schema-upgrade.sql")));
if (args.Length > 0 && args[0] == CertificateRegistration.Verb)
    return await CertificateRegistration.Run(args, app.Services.GetRequiredService<Db>());
_ = CrmService.CarryOutStaffJobsEachMinute(app.Services.GetRequiredService<Db>());
app.UseGrpcWeb(new GrpcWebOptions { DefaultEnabled = true });
app.MapGrpcService<CrmService>();
app.Run();
return 0;

static class WireModel
{
    public static object ObjectMaker(Type type) => RuntimeHelpers.GetUninitializedObject(type);
}

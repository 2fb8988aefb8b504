/*
 * Replaces the static DataSetPager.Service with a RealProxy over IFlexiCRMService that records
 * each method name and answers only the calls an organization save needs. It then checks which
 * calls OrganizationEditCtx.UpdateDataBase makes for each ContextMode. New and Write contexts must
 * first obtain record ids for signing and then insert or update. A View context must throw without
 * calling the server.
 */
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using FlexiCRMService;
using ModelLayer;
using ProxyService;
using ProxyService.EditContext;
using Xunit;

namespace Enterprise.Tests;

public class EditContextTests
{
    /// <summary>
    /// Test double of the server: answers only the calls an organization save makes, and records them.
    /// </summary>
    sealed class ServerDouble() : RealProxy(typeof(IFlexiCRMService))
    {
        public readonly List<string> Calls = new();

        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            Calls.Add(call.MethodName);
            // Each answer is a completed ValueTask of the type the interface method returns; any
            // other method throws NotSupportedException, so an unexpected call surfaces as an
            // exception.
            object result = call.MethodName switch
            {
                nameof(IFlexiCRMService.ObtainRecordIdsForSign) => new ValueTask<SystemParams>(
                    new SystemParams { RecordId = 7, EntitySignId = 1, LockTime = new DateTime(2024, 5, 6) }),
                nameof(IFlexiCRMService.InsertOrganization) or nameof(IFlexiCRMService.UpdateOrganization) =>
                    new ValueTask<Organization>(new Organization { OrganizationId = 7 }),
                _ => throw new NotSupportedException(call.MethodName),
            };
            return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
        }
    }

    static ServerDouble Connect()
    {
        var server = new ServerDouble();
        // Service is set through reflection on its static property, so the proxy replaces it for
        // every later caller in the process until another test sets it again.
        typeof(DataSetPager).GetProperty(nameof(DataSetPager.Service))!.SetValue(null, server.GetTransparentProxy());
        return server;
    }

    [Theory]
    [InlineData(ContextMode.New, "InsertOrganization")]
    [InlineData(ContextMode.Write, "UpdateOrganization")]
    public async Task SavingInsertsANewRecordAndUpdatesAnExistingOne(ContextMode mode, string expected)
    {
        var server = Connect();
        var ctx = new OrganizationEditCtx(new Organization { OrganizationId = 7 }, mode, signProvider: null);
        await ctx.UpdateDataBase();
        Assert.Equal(new[] { nameof(IFlexiCRMService.ObtainRecordIdsForSign), expected }, server.Calls);
    }

    [Fact]
    public async Task AViewContextRefusesToSave()
    {
        var server = Connect();
        var ctx = new OrganizationEditCtx(new Organization { OrganizationId = 7 }, ContextMode.View, signProvider: null);
        await Assert.ThrowsAnyAsync<Exception>(() => ctx.UpdateDataBase().AsTask());
        Assert.Empty(server.Calls);
    }
}

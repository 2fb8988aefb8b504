using System.Data;
using FlexiCRMService;
using ModelLayer;
using ProtoBuf.Meta;
using Xunit;

namespace Enterprise.Tests;

public class ModelLayerTests
{
    private static DataTable SignViewTable(bool withEntityType)
    {
        var table = new DataTable();
        table.Columns.Add("Id", typeof(long));
        table.Columns.Add("EntityId", typeof(long));
        if (withEntityType)
            table.Columns.Add("EntityTypeId", typeof(short));
        foreach (var name in new[] { "SelectedStateId", "OperatorId" })
            table.Columns.Add(name, typeof(long));
        table.Columns.Add("Signature", typeof(byte[]));
        table.Columns.Add("CertSerialNum", typeof(byte[]));
        table.Columns.Add("Asn1Encoding", typeof(bool));
        table.Columns.Add("OperatorLogin", typeof(string));
        table.Columns.Add("OperatorName", typeof(string));
        table.Columns.Add("Updated", typeof(DateTime));
        return table;
    }

    [Fact]
    public void FactoryBuildsTypedModelsFromAView()
    {
        var table = SignViewTable(withEntityType: true);
        // Values go in column order; DBNull leaves SelectedStateId empty.
        table.Rows.Add(7L, 42L, (short)9, DBNull.Value, 3L, new byte[] { 1, 2 }, new byte[] { 0xAB }, true, "admin", "Адмін", new DateTime(2026, 1, 2));

        var view = ModelViewFactory.Create<EntitySignView>(table.DefaultView).Single();

        Assert.Equal(7L, view.Id);
        // The short column is read into a byte property.
        Assert.Equal((byte)9, view.EntityTypeId);
        Assert.Null(view.SelectedStateId);
        // The table has no Deleted column, so the property stays null.
        Assert.Null(view.Deleted);
        Assert.Equal(3L, view.OperatorId);
        Assert.Equal("Адмін", view.OperatorName);
    }

    [Fact]
    public void FactoryRefusesAViewWithoutARequiredColumn()
    {
        var table = SignViewTable(withEntityType: false);
        // One value fewer than the full table, for the missing EntityTypeId column; Signature and
        // CertSerialNum are null.
        table.Rows.Add(7L, 42L, 1L, 3L, null, null, false, "admin", "Адмін", DateTime.Today);

        Assert.Throws<InvalidOperationException>(() => ModelViewFactory.Create<EntitySignView>(table.DefaultView));
    }

    /// <summary>
    /// Makes objects without running any constructor, as the default factory below.
    /// </summary>
    private static object Uninitialized(Type type) => System.Runtime.Serialization.FormatterServices.GetSafeUninitializedObject(type);

    [Fact]
    public void EntityTravelsAsRefOfModelEntityWithItsRealType()
    {
        // The same protobuf-net settings as the client's ConfigureProxy and the server.
        RuntimeTypeModel.Default.InferTagFromNameDefault = true;
        RuntimeTypeModel.Default.SetDefaultFactory(typeof(ModelLayerTests).GetMethod(nameof(Uninitialized), System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static));
        // Declared as the base type, so the round trip has to carry the concrete type itself.
        var sent = new Ref<ModelEntity>(new Organization { OrganizationId = 5, ShortName = "ДП «Тест»", MaxOULevel = 3, CountryId = 804 });

        var received = ProtoBuf.Serializer.DeepClone(sent);

        var organization = Assert.IsType<Organization>(received.Value);
        Assert.Equal(5L, organization.OrganizationId);
        Assert.Equal("ДП «Тест»", organization.ShortName);
        Assert.Equal(804, organization.CountryId);
        // EntityId follows OrganizationId.
        Assert.Equal(5L, organization.EntityId);
    }
}

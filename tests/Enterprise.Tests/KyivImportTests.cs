using BaseLib.ImportWzrd;
using ModelLayer;
using Xunit;

namespace Enterprise.Tests;

/// <summary>
/// A city of special status imported by its locality code: the import wizard fills its address as
/// the address picker fills it for the same catalog entry, so the imported person's card opens with
/// the boxes the picker locks already filled.
/// </summary>
public partial class PhysicalPersonImportTests
{
    [Fact]
    public async Task WizardFillsKyivAsThePickerDoes()
    {
        await LogIn();
        var file = Path.Combine(pki.Folder, "kyiv-" + Guid.NewGuid().ToString("N") + ".xml");
        File.WriteAllText(file, """
            <PhyPersonRecord><Version>1</Version>
              <PhysicalPerson><LastName>Ярошенко</LastName><FirstName>Євгенія</FirstName><PassportLocality>8000000000</PassportLocality>
                <ResidenceSameAsRegistration>true</ResidenceSameAsRegistration></PhysicalPerson>
            </PhyPersonRecord>
            """);
        var person = new PhysicalPerson();
        await ImportWizardBase.CreateWizardForVersion(1, file).ImportPhysicalPerson(person);

        var picked = Picked(26);
        Assert.Equal((picked.province, picked.district, picked.locality, picked.type),
            (person.PassportProvince, person.PassportDistrict, person.PassportLocality, person.PassportLocalityTypeId));
    }
}

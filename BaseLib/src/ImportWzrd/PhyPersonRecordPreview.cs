/*
 * XML shapes that read just a few fields of a person record file: PhyPersonRecordPreviewVersion
 * takes the format version, and PhyPersonRecordPreview0 takes the last name and passport number.
 * Both bind the PhyPersonRecord root and skip all other elements.
 */
using System;
using System.Xml.Serialization;

namespace BaseLib.ImportWzrd
{
    [Serializable]
    [XmlRoot("PhyPersonRecord")]
    public class PhyPersonRecordPreview0
    {
        public PhysPersonPreview0 PhysicalPerson { get; set; }
        public PhyPersonRecordPreview0()
        {
            PhysicalPerson = new PhysPersonPreview0();
        }
    }
    
    [Serializable]
    public class PhysPersonPreview0
    {
        public string LastName { get; set; }
        public string PassportSeriesNumber { get; set; }
    }

    [Serializable]
    [XmlRoot("PhyPersonRecord")]
    public class PhyPersonRecordPreviewVersion
    {
        public int Version { get; set; }
    }
}

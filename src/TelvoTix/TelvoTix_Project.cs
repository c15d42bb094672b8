using System.Xml.Serialization;

/// <summary>
/// A ladder project as it is stored in a .ldr file.
/// </summary>
public class TelvoTix_Project
{
    public string Name { get; set; }

    [XmlIgnore]
    public string FilePath { get; set; }

    public LadderLibrary LadderLibrary { get; set; }
    public ScannerCFG ScannerCFG { get; set; }
    public TagDB TagDB { get; set; }
    public MsgFormat[] RcvMsgFormats { get; set; }
    public TextDataGroup[] TextDatabase { get; set; }
}

public class ScannerCFG
{
    public ScannerDeviceData[] ScanDeviceList { get; set; }
}

public class ScannerDeviceData
{
}

public class TagDB
{
    public TagData[] TagList { get; set; }
}

public class TagData
{
    public string Name { get; set; }
    public string Address { get; set; }
}

public class MsgFormat
{
}

public class TextDataGroup
{
    public string[] Items { get; set; }
}

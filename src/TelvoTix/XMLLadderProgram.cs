using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

/// <summary>
/// One ladder program or subroutine template with its rungs.
/// </summary>
public class XMLLadderProgram
{
    static XmlSerializer serializer = new XmlSerializer(typeof(XMLLadderProgram));

    private bool autoRun;

    public string ProgramName { get; set; }
    public string Description { get; set; }
    public XMLRung[] Rungs { get; set; }
    public bool IsSubroutine { get; set; }

    [XmlAttribute]
    public int Checksum { get; set; }

    public bool AutoRun
    {
        get { return autoRun; }
        set
        {
            autoRun = value;
            if (OnAutoRun != null)
                OnAutoRun(this, value);
        }
    }

    [XmlIgnore]
    public Action<XMLLadderProgram, bool> OnAutoRun;

    [XmlIgnore]
    public bool compiled;

    /// <summary>
    /// Set by the compiler: the activated device features the program needs.
    /// </summary>
    [XmlIgnore]
    public object tag;

    /// <summary>
    /// For a subroutine: its calls, keyed by the call key.
    /// </summary>
    [XmlIgnore]
    public Dictionary<string, SubroutineCall> callingContacts = new Dictionary<string, SubroutineCall>();

    public XMLLadderProgram Copy()
    {
        using (StringWriter writer = new StringWriter())
        {
            serializer.Serialize(writer, this);
            using (StringReader reader = new StringReader(writer.ToString()))
                return (XMLLadderProgram)serializer.Deserialize(reader);
        }
    }
}

public class XMLRung
{
    public int RungNumber { get; set; }
    public int ContactCount { get; set; }
    public int LevelCount { get; set; }
    public string Comment { get; set; }
    public XMLContact[] Contacts { get; set; }
    public bool Enabled { get; set; } = true;
}

public class XMLContact
{
    [XmlIgnore]
    public int rungNumber;

    public int ContactType { get; set; }
    public int Level { get; set; }
    public int Position { get; set; }
    public int PointALevel { get; set; }
    public int PointBLevel { get; set; }
    public string BitAddress { get; set; }
    public int TCType { get; set; }
    public int TCIndex { get; set; }
    public int TCPreset { get; set; }
    public string Arg1 { get; set; }
    public string Arg2 { get; set; }
    public string Source { get; set; }
    public string Destination { get; set; }
    public int MoveMask { get; set; }
    public int OpCode { get; set; }
    public string Comment { get; set; }
    public bool Enabled { get; set; } = true;

    public override string ToString()
    {
        return "Rung " + rungNumber + ", Position " + Position;
    }
}

/// <summary>
/// A contact of a program that calls a subroutine.
/// </summary>
public class SubroutineCall
{
    public readonly XMLContact callingContact;
    public readonly XMLLadderProgram callingProgram;

    public SubroutineCall(XMLContact callingContact, XMLLadderProgram callingProgram)
    {
        this.callingContact = callingContact;
        this.callingProgram = callingProgram;
    }
}

/// <summary>
/// Contact type codes, as stored in .ldr files and legacy .prg files.
/// </summary>
public enum EnumContactType
{
    Short_Contact,
    NO_Contact,
    NC_Contact,
    Output_Contact,
    Compare_Contact,
    Move_Contact,
    TC_Contact,
    SendMessage_Contact,
    SubroutineCall_Contact,
    Short_Output_Contact
}

public enum EnumTCType
{
    TON,
    TOF,
    RTO,
    CTU,
    CTD
}

/// <summary>
/// Address files; the names are the text of an address such as REG:5.
/// </summary>
public enum FileType
{
    IN,
    OUT,
    REG,
    FLT,
    BIN,
    CW,
    CB,
    TMR,
    CNT
}

public enum FileAttribute
{
    AC,
    PR
}

public enum LONProtocol
{
    ObroVel
}

namespace TelvoTix
{
    public enum CompileMsg
    {
        ERROR,
        WARNING,
        INFO
    }
}

/// <summary>
/// A build or import message, located at a contact of a program when it has one.
/// </summary>
public class DebugLocator
{
    public TelvoTix.CompileMsg type;
    public object contactData;
    public XMLLadderProgram program;
    string message;

    public DebugLocator(TelvoTix.CompileMsg type, string message)
    {
        this.type = type;
        this.message = message;
    }

    public DebugLocator(TelvoTix.CompileMsg type, string message, XMLContact contact, XMLLadderProgram program)
        : this(type, message)
    {
        this.contactData = contact;
        this.program = program;
    }

    public override string ToString()
    {
        return message;
    }
}

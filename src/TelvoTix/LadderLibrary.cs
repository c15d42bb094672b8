/*
 * Holds a project's ladder programs in two arrays and finds them by name. The indexer searches
 * Programs first and then Subroutines, treating a null array as empty, and returns the first name
 * match or null. Adding appends to the array chosen by IsSubroutine; removing drops the program by
 * reference from both arrays.
 */
using System.Linq;

/// <summary>
/// The main ladder programs and the subroutine templates of a project. Names are unique across
/// both lists.
/// </summary>
public class LadderLibrary
{
    public XMLLadderProgram[] Programs { get; set; }
    public XMLLadderProgram[] Subroutines { get; set; }

    public XMLLadderProgram this[string name]
    {
        get
        {
            return (Programs ?? new XMLLadderProgram[0]).Concat(Subroutines ?? new XMLLadderProgram[0])
                .FirstOrDefault(p => p.ProgramName == name);
        }
    }

    public void AddLadderProgram(XMLLadderProgram program)
    {
        if (program.IsSubroutine)
            Subroutines = (Subroutines ?? new XMLLadderProgram[0]).Concat(new[] { program }).ToArray();
        else
            Programs = (Programs ?? new XMLLadderProgram[0]).Concat(new[] { program }).ToArray();
    }

    public void RemoveLadderProgram(string name)
    {
        RemoveLadderProgram(this[name]);
    }

    public void RemoveLadderProgram(XMLLadderProgram program)
    {
        Programs = Programs.Where(p => p != program).ToArray();
        RemoveSubroutine(program);
    }

    public void RemoveSubroutine(XMLLadderProgram program)
    {
        Subroutines = Subroutines.Where(p => p != program).ToArray();
    }
}

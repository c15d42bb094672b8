// SKELETON
using System.Collections.Generic;
using WeifenLuo.WinFormsUI.Docking;

namespace TelvoTix.Studio
{
    public enum EditMode { Editing, Monitoring }

    public class LadderEditor : DockContent
    {
        public static Dictionary<string, LadderEditor> DisplayedDocuments = new Dictionary<string, LadderEditor>();
        public XMLLadderProgram ladderProgramFile;
        public EditMode EditMode { get; private set; }
        public LadderEditor(XMLLadderProgram program) : this(program, false) { }
        public LadderEditor(XMLLadderProgram program, bool b) { ladderProgramFile = program; }
        public LadderEditor(string name, bool isSubroutine) { ladderProgramFile = new XMLLadderProgram { ProgramName = name, IsSubroutine = isSubroutine, Rungs = new XMLRung[0] }; }
        public static LadderEditor GetLadderEditor(XMLLadderProgram program, bool show) { return null; }
        public static void LocateErrorSource(DebugLocator locator) { }
    }
}

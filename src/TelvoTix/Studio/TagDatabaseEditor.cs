// SKELETON
using System.Collections.Generic;
using WeifenLuo.WinFormsUI.Docking;

namespace TelvoTix.Studio
{
    public class TagDatabaseEditor : DockContent
    {
        public static Dictionary<string, TagDatabaseEditor> DisplayedTagEditors = new Dictionary<string, TagDatabaseEditor>();
        public TagDatabaseEditor(TagData[] tags) { }
    }
}

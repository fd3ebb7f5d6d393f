/*
 * Plain data holder for one scan entry: the constructor fills the addressing and naming fields,
 * while the command and fault lists and the two code strings are left for callers to assign.
 */
using System.Collections.Generic;
using Protocol2;
using Sessions2;

namespace ScanForms
{
    /// <summary>
    /// One ECU of a vehicle scan: how to reach it, and what was read from it.
    /// </summary>
    public class ListEntry
    {
        public string Category;
        public string Protocol;
        public byte Address;
        public string Bus;
        public string Interface;
        public string Title;
        public string Groups;
        /// <summary>
        /// The three lists stay null until assigned, so readers must check before iterating.
        /// </summary>
        public List<CommandEntry> Commands;
        public List<CommandEntry> ExtraCommands;
        public List<Reading> Faults;
        /// <summary>
        /// These two start empty rather than null.
        /// </summary>
        public string EcuCode = "";
        public string ModuleId = "";

        public ListEntry(string category, string protocol, byte address, string bus, string @interface, string title, string groups)
        {
            this.Category = category;
            this.Protocol = protocol;
            this.Address = address;
            this.Bus = bus;
            this.Interface = @interface;
            this.Title = title;
            this.Groups = groups;
        }
    }
}

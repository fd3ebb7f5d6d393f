using System.Collections.Generic;
using Core;
using CommandEntry = Sessions2.CommandEntry;
using Reading = Protocol2.Reading;

namespace App.Patching
{
    /// <summary>
    /// The session the main window opens for the one module and protocol it patches, and whose
    /// counts it reports afterwards. Nothing in the code says how the patch is written, so the
    /// session does not connect: it ends at once as failed, and the counts stay 0.
    /// </summary>
    public sealed class PatchInstaller : SessionBase
    {
        public int ModifiedCount;
        public int FailedCount;
        public bool IntegrityOk;

        public PatchInstaller(byte address, string header, List<CommandEntry> identification, List<CommandEntry> parameters, string initSequence) : base(address, identification, parameters)
        {
            this.HeaderId = header;
            this.InitSequence = initSequence;
        }

        public override void RunSession()
        {
            this.Disconnect(true);
        }

        public override List<Reading> ReadRecords()
        {
            return new List<Reading>();
        }

        public override void Reset()
        {
        }

        protected override void ProcessItem(CommandEntry entry)
        {
        }

        public override string ParseResponse(byte[] request, string format, int offset, int length, string[] options, string unit)
        {
            return "";
        }

        public override string ExtractField(byte[] data, string format, int offset, int length, string[] options, string unit)
        {
            return "";
        }
    }
}

using System.Collections.Generic;
using Sessions2;

namespace App.Recording
{
    /// <summary>
    /// A recording of the chosen entries: one channel per entry, with the samples taken so far
    /// and the lowest and highest value of each channel.
    /// </summary>
    public class ChannelSet
    {
        public string Name;
        public List<CommandEntry> Entries;
        public List<string> Names = new List<string>();
        public List<string> Units = new List<string>();
        public List<decimal> Minimum = new List<decimal>();
        public List<decimal> Maximum = new List<decimal>();
        // Per channel, whether each of the four charts shows it.
        public List<bool[]> ChannelFlags = new List<bool[]>();
        public List<ChannelRecord> Records = new List<ChannelRecord>();
        // The number of chart rows the set is shown with (LayoutSelector's item); a set the main
        // window does not lay out itself, as an imported one, takes the one-row layout.
        public int LayoutIndex = 1;
        public int EndTime;

        public ChannelSet(string name, List<CommandEntry> entries)
        {
            this.Name = name;
            this.Entries = entries;
            foreach (CommandEntry entry in entries)
            {
                this.Names.Add(entry.Name);
                this.Units.Add(entry.DisplayUnit);
                this.Minimum.Add(0m);
                this.Maximum.Add(0m);
                this.ChannelFlags.Add(new bool[] { true, false, false, false });
            }
        }

        /// <summary>
        /// Takes a sample of every entry's value at the given time.
        /// </summary>
        public void SetEndTime(int time)
        {
            ChannelRecord record = new ChannelRecord();
            record.Time = time;
            for (int i = 0; i < this.Entries.Count; i++)
            {
                decimal value;
                decimal.TryParse(this.Entries[i].GetValue(), out value);
                record.Values.Add(value);
                if (this.Records.Count == 0 || value < this.Minimum[i])
                {
                    this.Minimum[i] = value;
                }
                if (this.Records.Count == 0 || value > this.Maximum[i])
                {
                    this.Maximum[i] = value;
                }
            }
            this.Records.Add(record);
            this.EndTime = time;
        }

        /// <summary>
        /// Takes a sample as SetEndTime does and marks it with a text (the fault codes read in
        /// that cycle): the sessions whose poll cycle reads the faults record through this.
        /// </summary>
        public void AddSample(int time, string marker)
        {
            this.SetEndTime(time);
            this.SetMarker(marker);
        }

        public void SetLabel(string label)
        {
            this.Records[this.Records.Count - 1].Label = label;
        }

        public void SetMarker(string marker)
        {
            this.Records[this.Records.Count - 1].Marker = marker;
        }
    }
}

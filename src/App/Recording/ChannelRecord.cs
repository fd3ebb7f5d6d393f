using System.Collections.Generic;

namespace App.Recording
{
    /// <summary>
    /// One sample of a recording: its time in milliseconds and the value of each channel.
    /// </summary>
    public class ChannelRecord
    {
        public int Time;
        public List<decimal> Values = new List<decimal>();
        public string Label = "";
        public string Marker = "";
    }
}

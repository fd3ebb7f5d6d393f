// Stand-in (DESIGN.md, "Stand-ins"): the simulated car's configuration modules, part of the adapter
// and car simulator, not of the program. The sample modules #127462-SYNC (header 7E27EA) and
// #127445-PATCH (header 7E37EB) of data/make_sample.py, which the main window opens with
// App.Sync.ModuleSyncSession; its inner sessions are ExtendedSessions with the module's header.
using System.Linq;

namespace Simulator
{
	public static class ModuleCar
	{
		/// <summary>
		/// One module holding the three blocks ModuleSyncSession reads (22 20 23/24/25: the
		/// configuration, detected and present blocks, 80 bytes each) and keeps the configuration
		/// block it writes back (2E 20 23, SimulatedEcu's coding). Its bus has three components
		/// (mask bits 01, 02, 04 of the first mask byte) that are detected and present twice (both
		/// copies) in the present block, for both layouts of the session (App/Sync/ModuleSyncSession.cs:771-836:
		/// 8-byte masks at 16-39, 16-byte masks at 32-79, each read from its last byte down), and
		/// not configured in the configuration block, so a first sync finds them added.
		/// </summary>
		public static EcuDefinition Module(string name, string requestId, string responseId)
		{
			byte[] present = new byte[80];
			foreach (int index in new[] { 23, 31, 39, 47, 63, 79 })
			{
				present[index] = 0x07;
			}
			return new EcuDefinition
			{
				Name = name,
				Addresses = new[] { requestId, responseId },
				Coding =
				{
					[0x2023] = Enumerable.Range(0, 80).Select(i => (byte)(i < 25 ? i + 1 : 0)).ToArray(),
					[0x2024] = Enumerable.Range(0, 80).Select(i => (byte)i).ToArray(),
					[0x2025] = present,
				},
			};
		}
	}
}

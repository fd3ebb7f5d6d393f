/*
 * Nested classes hold the arguments of a later MainForm call, so a parameterless method can run
 * it: SelectModule calls LoadParameters and ConnectAdapter calls ExecuteCommand. The private
 * delegate types give fixed signatures for passing form methods around as values.
 */
using System.Windows.Forms;

namespace Diagnostics.Ui
{
	public partial class MainForm : Form
	{
		// Holds a module ID for a deferred parameter load.
		private sealed class ModuleContext
		{
			/// <summary>
			/// Must be set before SelectModule is called, or that call throws a
			/// NullReferenceException.
			/// </summary>
			public MainForm Owner;
			public string moduleID;

			internal void SelectModule()
			{
				this.Owner.LoadParameters(this.moduleID);
			}
		}

		// Holds the arguments of a deferred command for a module.
		private sealed class ProtocolRequest
		{
			public MainForm Owner;
			public string protocolID;
			public string moduleID;
			public string ECUAddressString;
			public string CANAddressString;
			public byte ecuAddress;
			public int adapterType;
			public int obdpin;

			internal void ConnectAdapter()
			{
				// Forwards every stored field, in the parameter order ExecuteCommand takes.
				this.Owner.ExecuteCommand(this.protocolID, this.moduleID, this.ECUAddressString, this.CANAddressString, this.ecuAddress, this.adapterType, this.obdpin);
			}
		}

		private delegate void RefreshDelegate();

		private delegate void PlainHandler();

		private delegate void InvokeHandler(bool forcedInTestMode);

		private delegate void StatusUpdateHandler(string message1, string message2, string message3);

		private delegate void ReadingUpdateHandler(string message3);

		private delegate void LoadDelegate();

		private delegate void TimedMessageHandler(string message1, string message2, string message3, bool closeOnKeyPress, int autoCloseTimeMS);

		private delegate void CompletionHandler();
	}
}

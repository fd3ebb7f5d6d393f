// Stand-in for the maker's FTP server that receives the program's log uploads (DESIGN.md,
// "Stand-ins"). It is not part of the program: a minimal FTP server on 127.0.0.1:<port> that lets
// any user in, takes uploads (STOR, passive mode) and keeps each file in its folder under the last
// segment of the uploaded path. The program's upload URLs (data/marker-forms.tsv) point at
// ftp://localhost:2125/, so it is started on that port to receive them.
// Start: mono stubs/FtpReceiver/bin/Debug/net48/FtpReceiver.exe PORT FOLDER
// In-process: var ftp = new FtpReceiver.UploadReceiver(port, folder).Start(); ... ftp.Stop();
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace FtpReceiver
{
	public sealed class UploadReceiver
	{
		readonly TcpListener listener;
		readonly string folder;
		volatile bool running;

		/// <summary>Each command received and each file kept, for the console; null in tests.</summary>
		public Action<string> Log;

		public UploadReceiver(int port, string folder)
		{
			listener = new TcpListener(IPAddress.Loopback, port);
			this.folder = folder;
		}

		public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

		public UploadReceiver Start()
		{
			Directory.CreateDirectory(folder);
			listener.Start();
			running = true;
			new Thread(AcceptLoop) { IsBackground = true, Name = "ftp-accept" }.Start();
			return this;
		}

		public void Stop()
		{
			running = false;
			listener.Stop();
		}

		void AcceptLoop()
		{
			while (running)
			{
				TcpClient client;
				try
				{
					client = listener.AcceptTcpClient();
				}
				catch (Exception)
				{
					return;
				}
				new Thread(() => Serve(client)) { IsBackground = true, Name = "ftp-conn" }.Start();
			}
		}

		void Serve(TcpClient client)
		{
			TcpListener data = null;
			try
			{
				using (client)
				{
					NetworkStream stream = client.GetStream();
					StreamReader reader = new StreamReader(stream, Encoding.UTF8);
					StreamWriter writer = new StreamWriter(stream, new UTF8Encoding(false)) { NewLine = "\r\n", AutoFlush = true };
					writer.WriteLine("220 stand-in receiver");
					string line;
					while ((line = reader.ReadLine()) != null)
					{
						Log?.Invoke(line);
						int space = line.IndexOf(' ');
						string verb = (space < 0 ? line : line.Substring(0, space)).ToUpperInvariant();
						string argument = space < 0 ? "" : line.Substring(space + 1);
						switch (verb)
						{
							case "USER":
								writer.WriteLine("331 password");
								break;
							case "PASS":
								writer.WriteLine("230 logged in");
								break;
							case "SYST":
								writer.WriteLine("215 UNIX Type: L8");
								break;
							case "PWD":
								writer.WriteLine("257 \"/\"");
								break;
							case "CWD":
								writer.WriteLine("250 ok");
								break;
							case "TYPE":
							case "NOOP":
							case "OPTS":
								writer.WriteLine("200 ok");
								break;
							case "PASV":
							case "EPSV":
								data?.Stop();
								data = new TcpListener(IPAddress.Loopback, 0);
								data.Start();
								int port = ((IPEndPoint)data.LocalEndpoint).Port;
								writer.WriteLine(verb == "PASV" ? "227 Entering Passive Mode (127,0,0,1," + (port >> 8) + "," + (port & 255) + ")" : "229 Entering Extended Passive Mode (|||" + port + "|)");
								break;
							case "STOR":
								if (data == null)
								{
									writer.WriteLine("425 no data connection");
									break;
								}
								writer.WriteLine("150 ready");
								string path = Path.Combine(folder, argument.Substring(argument.LastIndexOf('/') + 1));
								using (TcpClient upload = data.AcceptTcpClient())
								using (FileStream file = File.Create(path))
								{
									upload.GetStream().CopyTo(file);
								}
								data.Stop();
								data = null;
								Log?.Invoke("kept " + path);
								writer.WriteLine("226 stored");
								break;
							case "QUIT":
								writer.WriteLine("221 bye");
								return;
							default:
								writer.WriteLine("502 not implemented");
								break;
						}
					}
				}
			}
			catch (Exception)
			{
			}
			finally
			{
				data?.Stop();
			}
		}

		public static void Main(string[] args)
		{
			UploadReceiver receiver = new UploadReceiver(int.Parse(args[0]), args[1]) { Log = Console.WriteLine }.Start();
			Console.WriteLine("FTP stand-in on 127.0.0.1:" + receiver.Port + ", files kept in " + Path.GetFullPath(args[1]));
			Thread.Sleep(Timeout.Infinite);
		}
	}
}

/*
 * Implements an FTP client that talks over a TCP control socket and opens a separate data socket
 * for each transfer or listing. Login stores the credentials and runs Connect, which checks the
 * 220 greeting, sends the user name and password, picks a listing format from a further reply and
 * sets loggedIn; most other operations expect that state. Every command goes through SendCommand,
 * which writes one line to the control socket and then calls ReadReply to wait for and parse the
 * numeric reply code. Transfers and listings first call OpenDataSocket, which in passive mode asks
 * the server for a port and connects to it. The shared byte buffer, the loggedIn flag and
 * directoryFormat are state that these calls read and change, and ThrowExceptions decides whether
 * a rejected reply throws or returns false.
 */
namespace Ftp
{
	using System;
	using System.Globalization;
	using System.IO;
	using System.Net;
	using System.Net.Sockets;
	using System.Text;
	using System.Threading;
	
	public sealed class FtpClient
	{
		/// <summary>
		/// Set only at the end of a successful Connect and cleared by Disconnect; IsReady,
		/// IsConnected, Port, Server and WorkingDirectory all check it.
		/// </summary>
		private bool loggedIn = false;
		
		/// <summary>
		/// Chooses the branch in OpenDataSocket: passive asks the server for a data port, otherwise
		/// the client's address is sent and server and port are used.
		/// </summary>
		private ConnectionMode connectionMode = ConnectionMode.Passive;
		
		private TransferType transferType = TransferType.Ascii;
		
		/// <summary>
		/// The control connection; null before Connect succeeds and after Disconnect or a failed
		/// login. ReadReply also locks on it.
		/// </summary>
		private Socket controlSocket = null;
		
		/// <summary>
		/// When false, rejected replies make methods return false or an empty result instead of
		/// throwing; errors raised in OpenDataSocket and in some property accessors still throw.
		/// </summary>
		private bool throwExceptions = true;
		
		private int port = 21;
		
		private string server = "";
		
		private string userName = "";
		
		private string password = "";
		
		/// <summary>
		/// Shared by ReadReply, Download and Upload, so one client must not run these at the same
		/// time; BufferSize replaces it.
		/// </summary>
		private byte[] buffer = new byte[BlockSize];
		
		/// <summary>
		/// Set by Connect from a reply after login; ParseListing returns null while it is Auto.
		/// </summary>
		private ListingFormat directoryFormat = ListingFormat.Auto;
		
		/// <summary>
		/// Milliseconds that ReadReply polls for a reply that has not begun after its initial 750
		/// ms sleep.
		/// </summary>
		private int timeout = 5000;
		
		public FtpClient()
		{
		}
		
		/// <summary>
		/// Uses the standard FTP control port 21.
		/// </summary>
		public FtpClient(string server) : this(server, 21)
		{
		}
		
		public FtpClient(string server, int port) : this()
		{
			this.server = server;
			this.port = port;
		}
		
		/// <summary>
		/// Initial size of the shared buffer; as a static field it is set before any instance
		/// initializer reads it.
		/// </summary>
		private static int BlockSize = 512;
		
		/// <summary>
		/// Raised by ReadReply for a parsed reply line; an exception from one handler is swallowed
		/// and the rest still run.
		/// </summary>
		public event ReplyHandler ReplyReceived;
		
		/// <summary>
		/// Raised by SendCommand after the bytes are sent, with the command text minus its line
		/// terminator.
		/// </summary>
		public event CommandHandler CommandSent;
		
		/// <summary>
		/// Raised at the end of a successful Connect, once loggedIn is true.
		/// </summary>
		public event ConnectedHandler Connected;
		
		public bool ThrowExceptions
		{
			get
			{
				return throwExceptions;
			}
			set
			{
				throwExceptions = value;
			}
		}
		
		/// <summary>
		/// Opens the control connection and logs in with the stored userName and password. Every
		/// failure leaves loggedIn false, and Login catches any exception from here, so callers
		/// only see Login's result.
		/// </summary>
		private void Connect()
		{
			FtpReply reply;
			IPAddress ips;
			// The control socket is IPv4 only, which matches the IPv4 filter applied to the DNS
			// results.
			controlSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
			try
			{
				// A literal address is tried first. Otherwise the first IPv4 DNS entry is used.
				ips = IPAddress.Parse(server);
			}
			catch(FormatException exc)
			{
				try
				{
					// If the host has no IPv4 entry, Find returns null and the IPEndPoint
					// constructor throws ArgumentNullException, which Login catches.
					ips = Array.Find(Dns.GetHostEntry(server).AddressList, a => a.AddressFamily == AddressFamily.InterNetwork);
				}
				catch(SocketException exc2)
				{
					return;
				}
			}
			IPEndPoint end = new IPEndPoint(ips, port);
			try
			{
				controlSocket.Connect(end);
			}
			catch(Exception exc)
			{
				return;
			}
			reply = ReadReply();
			// 220 is the FTP reply for service ready; anything else, including Code 0 when no
			// reply comes within Timeout, ends the attempt.
			if(reply.Code != 220)
			{
				controlSocket.Close();
				controlSocket = null;
				if(throwExceptions)
				{
					loggedIn = false;
				}
				return;
			}
			reply = SendCommand(Strings.Get(1) + userName, false);
			// 331 means a password is needed; 230 means the user is already logged in without one.
			if((reply.Code != 331) && (reply.Code != 230))
			{
				controlSocket.Close();
				controlSocket = null;
				Disconnect();
				if(!throwExceptions)
				{
					return;
				}
				loggedIn = false;
				return;
			}
			if(reply.Code == 331)
			{
				reply = SendCommand(Strings.Get(12) + password, false);
				// 202 (password not needed) and 230 (logged in) are both accepted after the
				// password.
				if((reply.Code != 202) && (reply.Code != 230))
				{
					controlSocket.Close();
					controlSocket = null;
					Disconnect();
					loggedIn = false;
					return;
				}
			}
			// The text of this reply is searched for two markers to choose how ParseListing reads
			// directory lines; if neither occurs, the format stays Auto and listings cannot be
			// parsed.
			reply = SendCommand(Strings.Get(23), false);
			string UpperReply = reply.Message.ToUpper();
			if(UpperReply.IndexOf(Strings.Get(32)) > -1)
			{
				directoryFormat = ListingFormat.Dos;
			}
			else if(UpperReply.IndexOf(Strings.Get(41)) > -1)
			{
				directoryFormat = ListingFormat.Unix;
			}
			else
			{
				directoryFormat = ListingFormat.Auto;
			}
			loggedIn = true;
			if(Connected != null)
			{
				// Each handler is called in turn; an exception from one leaves Connect, and Login
				// then returns false even though loggedIn is already true.
				foreach(ConnectedHandler del in Connected.GetInvocationList())
				{
					del(this);
				}
			}
		}
		
		/// <summary>
		/// Logs in with the user name from Strings.Get(56) and the given password.
		/// </summary>
		public bool Login(string password)
		{
			return Login(Strings.Get(56), password);
		}
		
		public bool Login(string userName, string password)
		{
			// The credentials are stored before Connect runs, because Connect reads them from the
			// fields.
			this.userName = userName;
			this.password = password;
			bool ret = false;
			if(loggedIn)
			{
				// Close the connection and open a new one.
				Disconnect();
			}
			try
			{
				Connect();
				ret = loggedIn;
			}
			catch(Exception exc)
			{
			}
			// Equals loggedIn after Connect; any exception from Connect, such as a DNS or endpoint
			// error, yields false whatever ThrowExceptions says.
			return ret;
		}
		
		/// <summary>
		/// Can be called when not connected, in which case only the state reset runs. Otherwise a
		/// closing command is sent and its reply read before the socket is closed.
		/// </summary>
		public void Disconnect()
		{
			if(controlSocket != null)
			{
				FtpReply reply;
				reply = SendCommand(Strings.Get(75));
				controlSocket.Close();
				controlSocket = null;
			}
			// The listing format is detected again on the next login.
			directoryFormat = ListingFormat.Auto;
			loggedIn = false;
		}
		
		public bool Download(string remoteFile, bool overwrite)
		{
			// Saves the file under the file-name part of the remote path, in the current local
			// directory.
			return Download(remoteFile, Path.GetFileName(remoteFile), overwrite);
		}
		
		public bool Download(string remoteFile, string localFile, bool overwrite)
		{
			bool ret = false;
			int RecvBytes = 0;
			bool Multibyte;
			Multibyte = IsReady();
			// An existing local file is deleted only when overwrite is true; otherwise the call
			// fails before anything is sent to the server.
			if(File.Exists(localFile))
			{
				if(overwrite)
				{
					File.Delete(localFile);
				}
				else
				{
					if(throwExceptions)
					{
						throw new Exception(Strings.Get(84));
					}
					else
					{
						return false;
					}
				}
			}
			FtpReply reply;
			FileStream st = File.Create(localFile);
			// The data connection is set up before the transfer command is sent; 150 and 125 both
			// mean the server is starting the transfer on it.
			Socket socketData = OpenDataSocket();
			reply = SendCommand(Strings.Get(135) + remoteFile);
			if(reply.Code != 150 && reply.Code != 125)
			{
				st.Close();
				socketData.Close();
				if(throwExceptions)
				{
					throw new IOException(reply.Message);
				}
				else
				{
					return false;
				}
			}
			do
			{
				// Receive returns 0 once the server closes the data connection, which ends the
				// loop; each chunk is written to the file as it arrives.
				RecvBytes = socketData.Receive(buffer, buffer.Length, SocketFlags.None);
				st.Write(buffer, 0, RecvBytes);
			}
			while(RecvBytes > 0);
			st.Close();
			if(socketData.Connected)
			{
				socketData.Close();
			}
			// Now Get the response from the server.
			reply = ReadReply();
			ret = true;
			// Code 0 means no reply arrived within Timeout; the download still counts as
			// successful.
			if(reply.Code == 0)
			{
				return ret;
			}
			// 226 and 250 report a completed transfer.
			if((reply.Code != 226) && (reply.Code != 250))
			{
				if(throwExceptions)
				{
					throw new FtpException(reply.Message);
				}
				else
				{
					return false;
				}
			}
			return ret;
		}
		
		public bool Upload(string localFile)
		{
			// Uses the local file name as the remote name.
			return Upload(localFile, Path.GetFileName(localFile));
		}
		
		public bool Upload(string localFile, string remoteFile)
		{
			// Returns false without an exception when localFile does not exist.
			bool result = false;
			// First make sure this file exists.
			if(File.Exists(localFile))
			{
				// The upload reads from a copy placed next to the original, whose name joins the
				// directory, Strings.Get(146) and the file name; the copy is deleted only after a
				// successful final reply.
				string newFile = Path.GetDirectoryName(localFile) + Strings.Get(146) + Path.GetFileName(localFile);
				File.Copy(localFile, newFile, true);
				if(File.Exists(newFile))
				{
					bool Multibyte;
					int i;
					FtpReply reply;
					Multibyte = IsReady();
					Socket socketData = OpenDataSocket();
					result = false;
					FileStream st = File.OpenRead(newFile);
					// Only the file-name part of remoteFile is sent, so any directory in it is
					// dropped and the file lands in the server's current directory.
					reply = SendCommand(Strings.Get(157) + Path.GetFileName(remoteFile));
					if(reply.Code != 125 && reply.Code != 150)
					{
						st.Close();
						socketData.Close();
						if(throwExceptions)
						{
							throw new FtpException(reply.Message);
						}
						else
						{
							return false;
						}
					}
					
					long Position = st.Seek(0, SeekOrigin.Begin);
					// Each chunk of up to buffer.Length bytes is sent before the next read.
					while((i = st.Read(buffer, 0, buffer.Length)) > 0)
					{
						int sendBytes = socketData.Send(buffer, i, SocketFlags.None);
					}
					st.Close();
					// Closing the data socket marks the end of the file for the server, which then
					// sends the completion reply read below.
					if(socketData.Connected)
					{
						socketData.Close();
					}
					// Now Get the response from the server.
					reply = ReadReply();
					if(reply.Code != 226 && reply.Code != 250)
					{
						if(throwExceptions)
						{
							throw new FtpException(reply.Message);
						}
						else
						{
							return false;
						}
					}
					File.Delete(newFile);
					result = true;
				}
			}
			return result;
		}
		
		/// <summary>
		/// Returns the raw text of a directory listing, detailed or names only, read over a fresh
		/// data connection. With ThrowExceptions off, a rejected listing command yields an empty
		/// string.
		/// </summary>
		public string ReadListingText(bool detailed)
		{
			FtpReply r;
			byte[] bytes = new byte[1024];
			Socket socketData = OpenDataSocket();
			// First send the command telling what directory info we want.
			r = ReadReply();
			if(detailed)
			{
				r = SendCommand(Strings.Get(168));
			}
			else
			{
				r = SendCommand(Strings.Get(177));
			}
			if(r.Code != 150 && r.Code != 125)
			{
				if(throwExceptions)
				{
					throw new IOException(r.Message);
				}
				else
				{
					return "";
				}
			}
			// Reading stops as soon as no bytes are waiting on the data socket, not when the
			// server closes it; the bytes are decoded as ASCII.
			StringBuilder ReturnData = new StringBuilder(bytes.Length);
			while(socketData.Available > 0)
			{
				// Now Get the response from the server.
				int bytesRead = socketData.Receive(bytes, bytes.Length, SocketFlags.None);
				StringBuilder s = ReturnData.Append(Encoding.ASCII.GetString(bytes, 0, bytesRead));
				bytes.Initialize();
			}
			if(socketData.Connected)
			{
				socketData.Close();
			}
			// Consumes the server's completion reply so that it is not taken as the reply to the
			// next command.
			r = ReadReply();
			return ReturnData.ToString();
		}
		
		/// <summary>
		/// Turns the detailed listing into FtpListItem entries according to directoryFormat.
		/// Returns null when the listing is empty or the format is Auto; lines that do not fit the
		/// expected layout are skipped.
		/// </summary>
		public FtpListing ParseListing(ListingFilter filter, string extensions)
		{
			FtpListing fds = new FtpListing();
			string TmpData = ReadListingText(true);
			if(TmpData.Length == 0)
			{
				return null;
			}
			
			// Strings.Get(186) is removed first and the text is split on carriage returns, so each
			// entry becomes one element; empty elements are skipped below.
			string[] AllData = TmpData.Replace(Strings.Get(186), "").Split('\r');
			DateTime fileDate = new DateTime(0L);
			int FileSize = 0;
			ItemKind fileType = ItemKind.File;
			int subLength = 0;
			string token;
			// Extensions are separated by semicolons and compared with Path.GetExtension, which
			// includes the leading dot, so each entry must carry it, for example .txt;.log.
			string[] fileExtensions = extensions.Split(new char[]{';'});
			switch(directoryFormat)
			{
			case ListingFormat.Unix:
				for(int loopa = 0; loopa < AllData.Length; loopa++)
				{
					if(AllData[loopa].Trim().Length > 0)
					{
						try
						{
							// The first 17 characters must parse with the format from
							// Strings.Get(189), or the line is skipped; when this token contains
							// Strings.Get(224), 12 hours are added.
							token = AllData[loopa].Substring(0, 17);
							fileDate = DateTime.ParseExact(token, Strings.Get(189), CultureInfo.InvariantCulture);
							if(token.IndexOf(Strings.Get(224)) > 0)
							{
								fileDate = fileDate.AddHours(12);
							}
						}
						catch(Exception exc)
						{
							continue;
						}
						// After the date, a Strings.Get(229) marker makes the entry a directory
						// with size -1; otherwise the text up to the first space is the size and
						// the rest is the name.
						AllData[loopa] = AllData[loopa].Substring(18).Trim();
						if(AllData[loopa].IndexOf(Strings.Get(229)) > -1)
						{
							fileType = ItemKind.Directory;
							AllData[loopa] = AllData[loopa].Replace(Strings.Get(229), "").Trim();
							FileSize = -1;
						}
						else
						{
							fileType = ItemKind.File;
							subLength = AllData[loopa].IndexOf(' ');
							if(subLength < 0)
							{
								continue;
							}
							try
							{
								FileSize = System.Convert.ToInt32(AllData[loopa].Substring(0, subLength));
							}
							catch(Exception exc)
							{
								continue;
							}
							AllData[loopa] = AllData[loopa].Substring(subLength).Trim();
						}
						// An entry is kept only if its kind matches the filter; All accepts both
						// kinds.
						if(fileType == ItemKind.Directory && (filter == ListingFilter.Directory || filter == ListingFilter.All) || fileType == ItemKind.File && (filter == ListingFilter.File || filter == ListingFilter.All))
						{
							bool bContinue = true;
							if(fileType == ItemKind.File)
							{
								if(extensions != "")
								{
									bContinue = false;
									for(int loop = 0; loop < fileExtensions.Length; loop++)
									{
										// An empty extensions string accepts every file; otherwise
										// the name must end in one of the listed extensions,
										// compared without regard to case.
										bContinue = bContinue || Path.GetExtension(AllData[loopa]).ToUpper().Equals(fileExtensions[loop].ToUpper());
									}
								}
								// Names that start with Strings.Get(240), compared in upper case,
								// are always excluded.
								if(AllData[loopa].ToUpper().IndexOf(Strings.Get(240)) == 0)
								{
									bContinue = false;
								}
							}
							if(bContinue)
							{
								fds.Add(new FtpListItem(AllData[loopa], fileType, FileSize, fileDate));
							}
						}
					}
				}
				return fds;
			case ListingFormat.Dos:
				for(int counter = 0; counter < AllData.Length; counter++)
				{
					// In the Dos layout, lines under 30 characters are skipped, a leading 'd'
					// marks a directory, and the first 30 characters are dropped before the size.
					// Filter and extensions are not applied in this branch.
					if(AllData[counter].Length < 30)
					{
						continue;
					}
					
					if(AllData[counter][0] == 'd')
					{
						fileType = ItemKind.Directory;
					}
					else
					{
						fileType = ItemKind.File;
					}
					AllData[counter] = AllData[counter].Substring(30).Trim();
					subLength = AllData[counter].IndexOf(' ');
					if(subLength < 0)
					{
						continue;
					}
					try
					{
						FileSize = System.Convert.ToInt32(AllData[counter].Substring(0, subLength));
					}
					catch(Exception exc)
					{
						continue;
					}
					AllData[counter] = AllData[counter].Substring(subLength).Trim();
					try
					{
						int tmpMonth;
						// The remaining text starts with a date such as Mar 14 09:05 notes.txt: a
						// three-letter month (unknown names become January), the day at 4-5, then
						// either hour and minute at 7-8 and 10-11 with the current year, or a
						// four-digit year at 8-11 with midnight. That example gives month 3, day
						// 14 and 09:05, and Substring(12) leaves notes.txt.
						string month = AllData[counter].Substring(0, 3).ToLower();
						switch(month)
						{
						case "jan":
							tmpMonth = 1;
							break;
						case "feb":
							tmpMonth = 2;
							break;
						case "mar":
							tmpMonth = 3;
							break;
						case "apr":
							tmpMonth = 4;
							break;
						case "may":
							tmpMonth = 5;
							break;
						case "jun":
							tmpMonth = 6;
							break;
						case "jul":
							tmpMonth = 7;
							break;
						case "aug":
							tmpMonth = 8;
							break;
						case "sep":
							tmpMonth = 9;
							break;
						case "oct":
							tmpMonth = 10;
							break;
						case "nov":
							tmpMonth = 11;
							break;
						case "dec":
							tmpMonth = 12;
							break;
						default:
							tmpMonth = 1;
							break;
						}
						int tmpDay = int.Parse(AllData[counter].Substring(4, 2));
						int tmpHour;
						int tmpMinute;
						int tmpYear;
						// The colon test covers the whole remaining text, name included.
						if(AllData[counter].IndexOf(':') > -1)
						{
							tmpHour = int.Parse(AllData[counter].Substring(7, 2));
							tmpMinute = int.Parse(AllData[counter].Substring(10, 2));
							tmpYear = DateTime.Now.Year;
						}
						else
						{
							tmpHour = 0;
							tmpMinute = 0;
							tmpYear = int.Parse(AllData[counter].Substring(8, 4));
						}
						fileDate = new DateTime(tmpYear, tmpMonth, tmpDay, tmpHour, tmpMinute, 0);
					}
					catch(Exception exc)
					{
						// A date that fails to parse does not drop the entry; the entry gets
						// DateTime.MinValue instead.
						fileDate = DateTime.MinValue;
					}
					AllData[counter] = AllData[counter].Substring(12).Trim();
					fds.Add(new FtpListItem(AllData[counter], fileType, FileSize, fileDate));
				}
				return fds;
			default:
				return null;
			}
		}
		
		/// <summary>
		/// Only reply 250 counts as success; with ThrowExceptions off, a failure returns silently.
		/// </summary>
		public void DeleteFile(string fileName)
		{
			bool Multibyte;
			Multibyte = IsReady();
			FtpReply reply;
			reply = SendCommand(Strings.Get(327) + fileName);
			if(reply.Code != 250)
			{
				if(throwExceptions)
				{
					throw new FtpException(reply.Message);
				}
				else
				{
					return;
				}
			}
		}
		
		public bool ChangeDirectory(string path)
		{
			FtpReply reply;
			bool Multibyte;
			bool ret = false;
			// When IsReady is false, nothing is sent and false is returned, even with
			// ThrowExceptions on.
			Multibyte = IsReady();
			if(Multibyte)
			{
				ret = true;
				reply = SendCommand(Strings.Get(336) + path);
				// Either 250 or 226 is accepted as a successful change.
				if((reply.Code != 250) && (reply.Code != 226))
				{
					ret = false;
					if(throwExceptions)
					{
						throw new FtpException(reply.Message);
					}
					else
					{
						return ret;
					}
				}
			}
			return ret;
		}
		
		public bool RemoveDirectory(string path)
		{
			FtpReply reply;
			bool Multibyte;
			bool ret = true;
			Multibyte = IsReady();
			// Only reply 250 counts as success.
			reply = SendCommand(Strings.Get(347) + path);
			if(reply.Code != 250)
			{
				ret = false;
				if(throwExceptions)
				{
					throw new FtpException(reply.Message);
				}
				else
				{
					return ret;
				}
			}
			return ret;
		}
		
		public bool CreateDirectory(string path)
		{
			bool ret = true;
			bool Multibyte;
			Multibyte = IsReady();
			FtpReply reply;
			reply = SendCommand(Strings.Get(356) + path);
			// 257 is the FTP reply for a created path.
			if(reply.Code != 257)
			{
				ret = false;
				if(throwExceptions)
				{
					throw new FtpException(reply.Message);
				}
				else
				{
					return ret;
				}
			}
			return ret;
		}
		
		public bool DirectoryExists(string name)
		{
			// Fetches and parses a full listing on every call and compares names without regard to
			// case; returns false when the listing is empty or cannot be parsed.
			FtpListing fileinfo = ParseListing(ListingFilter.Directory, "");
			if(fileinfo != null)
			{
				bool ret = false;
				for(int loop = 0; loop < fileinfo.Count; loop++)
				{
					if(fileinfo[loop].Name.ToUpper().Equals(name.ToUpper()))
					{
						ret = true;
						break;
					}
				}
				return ret;
			}
			else
			{
				return false;
			}
		}
		
		private FtpReply SendCommand(string command, bool checkConnection)
		{
			if(checkConnection)
			{
				bool Multibyte = IsReady();
			}
			// The command is ended with Strings.Get(365) and encoded as ASCII, so characters
			// outside ASCII in names or paths are replaced.
			byte[] cmdBytes = Encoding.ASCII.GetBytes((command + Strings.Get(365)).ToCharArray());
			int sent = controlSocket.Send(cmdBytes, cmdBytes.Length, SocketFlags.None);
			// Let's notify our handlers that we've sent a command.
			if(CommandSent != null)
			{
				foreach(CommandHandler del in CommandSent.GetInvocationList())
				{
					del(this, command);
				}
			}
			return ReadReply();
		}
		
		/// <summary>
		/// Public entry point for raw commands; it always runs the connection check.
		/// </summary>
		public FtpReply SendCommand(string command)
		{
			return SendCommand(command, true);
		}
		
		public bool FileExists(string name)
		{
			bool ret = false;
			// Same scan as DirectoryExists, but over files; ret ends true only when a match breaks
			// the loop.
			FtpListing fileinfo = ParseListing(ListingFilter.File, "");
			if(fileinfo != null)
			{
				for(int loop = 0; loop < fileinfo.Count; loop++)
				{
					if(fileinfo[loop].Name.ToUpper().Equals(name.ToUpper()))
					{
						ret = true;
						break;
					}
					else
					{
						ret = false;
					}
				}
			}
			return ret;
		}
		
		/// <summary>
		/// Sends two commands in order: the first must get 350 (pending further information) before
		/// the second, carrying the new name, is sent, and the second must get 250.
		/// </summary>
		public bool RenameFile(string oldName, string newName)
		{
			FtpReply reply;
			bool Multibyte;
			bool ret = false;
			Multibyte = IsReady();
			if(Multibyte)
			{
				ret = true;
				reply = SendCommand(Strings.Get(370) + oldName);
				if(reply.Code != 350)
				{
					ret = false;
					if(throwExceptions)
					{
						throw new FtpException(reply.Message);
					}
					else
					{
						return ret;
					}
				}
				reply = SendCommand(Strings.Get(381) + newName);
				if(reply.Code != 250)
				{
					ret = false;
					if(throwExceptions)
					{
						throw new FtpException(reply.Message);
					}
					else
					{
						return ret;
					}
				}
			}
			return ret;
		}
		
		/// <summary>
		/// Reads whatever is waiting on the control socket and returns the reply from its first
		/// line. After Strings.Get(392) is removed, the text is split on newlines; a line's first
		/// three characters are the code (0 if not numeric) and the text after its fourth character
		/// is the message.
		/// </summary>
		private FtpReply ReadReply()
		{
			lock(controlSocket)
			{
				FtpReply rl = new FtpReply();
				int BytesRead = 0;
				string s = "";
				// Whatever has arrived after 750 ms is treated as the whole reply. A reply not begun
				// by then is waited for up to Timeout; if none comes, the result is Code 0 with an
				// empty Message.
				Thread.Sleep(750);
				if(controlSocket.Available == 0)
				{
					// Poll takes microseconds, so timeout in milliseconds is multiplied by 1000:
					// the default 5000 waits up to 5,000,000 µs, which is five seconds.
					controlSocket.Poll(timeout * 1000, SelectMode.SelectRead);
				}
				// Get the response from the Server.
				while(controlSocket.Available > 0)
				{
					// Now Get the response from the server.
					BytesRead = controlSocket.Receive(buffer, buffer.Length, SocketFlags.None);
					// The loop reads every byte buffered at this moment; bytes that arrive later
					// are left for the next read.
					s = s + Encoding.ASCII.GetString(buffer, 0, BytesRead);
				}
				if(s.Length == 0)
				{
					rl.Code = 0;
					rl.Message = "";
					return rl;
				}
				s = s.Replace(Strings.Get(392), "");
				string[] items = s.Split(new char[]{'\n'});
				for(int loop = 0; loop < items.Length; loop++)
				{
					try
					{
						FtpReply temp = new FtpReply();
						if(items[loop].Length > 0)
						{
							try
							{
								// Try and parse the response into 3 digit code and response string.
								temp.Code = int.Parse(items[loop].Substring(0, 3));
							}
							catch(Exception exc)
							{
								temp.Code = 0;
							}
							// A line shorter than four characters makes Substring throw, and the
							// outer catch then moves on to the next line.
							temp.Message = items[loop].Substring(4);
							// Let's notify our handlers that we've got a response.
							if(ReplyReceived != null)
							{
								foreach(ReplyHandler del in ReplyReceived.GetInvocationList())
								{
									try
									{
										del(this, temp);
									}
									catch(Exception exc)
									{
									}
								}
							}
							// If we haven't set ourselves to a reply code let's do it.
							if(loop == 0)
							{
								rl = temp;
							}
						}
					}
					catch(Exception exc)
					{
						continue;
					}
					// The method returns after the first line unless that line threw, so only one
					// line reaches ReplyReceived; if the first line threw, the next line is still
					// reported but is not taken as the result.
					return rl;
				}
				return rl;
			}
		}
		
		/// <summary>
		/// True only when a control socket exists, login has finished and the socket reports
		/// connected.
		/// </summary>
		private bool IsReady()
		{
			return this.controlSocket == null ? false : (loggedIn ? controlSocket.Connected : false);
		}
		
		/// <summary>
		/// Opens the data connection for one transfer or listing and returns the connected socket;
		/// a bad passive reply, a malformed port or a failed connect throws FtpException whatever
		/// ThrowExceptions says.
		/// </summary>
		private Socket OpenDataSocket()
		{
			int Port;
			string Address;
			IPAddress dataAddress = null;
			#region First connect to the remote host.
			if(connectionMode == ConnectionMode.Passive)
			{
				FtpReply reply;
				// First get the IP and port number to use.
				reply = SendCommand(Strings.Get(395));
				if(reply.Code != 227)
				{
					throw new FtpException(reply.Message);
				}
				int iParenPos = -1;
				int iLastParen = -1;
				if(reply.Message.Length > 0)
				{
					iParenPos = reply.Message.IndexOf('(');
					iLastParen = reply.Message.IndexOf(')');
				}
				string IPData = "";
				if(iParenPos >= 0)
				{
					// Only the text between the parentheses is parsed; without them, the whole
					// message is.
					IPData = reply.Message.Substring(iParenPos + 1, iLastParen - iParenPos - 1);
				}
				else
				{
					IPData = reply.Message;
				}
				
				// 227 Entering Passive Mode (h1,h2,h3,h4,p1,p2)
				int[] parts = new int[6];
				int len = IPData.Length;
				int partCount = 0;
				string buf = "";
				// Digits are collected, and each comma or the final character ends a number; any
				// other character aborts with FtpException. A seventh number overflows parts, and
				// that error is also rethrown as FtpException.
				for(int loop = 0; loop < len && partCount <= 6; loop++)
				{
					char ch = IPData[loop];
					if(Char.IsDigit(ch))
					{
						buf += ch;
					}
					else if(ch != ',')
					{
						throw new FtpException(Strings.Get(404) + reply.Message);
					}
					if(ch == ',' || loop + 1 == len)
					{
						try
						{
							parts[partCount] = int.Parse(buf);
							partCount++;
							buf = "";
						}
						catch(Exception exc)
						{
							throw new FtpException(Strings.Get(404) + reply.Message);
						}
					}
				}
				// Port bytes above 255 are rejected; the address itself comes from the control
				// connection below.
				if(partCount != 6 || parts[4] > 255 || parts[5] > 255)
				{
					throw new FtpException(Strings.Get(404) + reply.Message);
				}
				// The data connection goes to the host of the control connection.
				dataAddress = ((IPEndPoint)controlSocket.RemoteEndPoint).Address;
				Address = dataAddress.ToString();
				// The port is the high byte times 256 plus the low byte, so numbers ending 19,137
				// give 19 * 256 + 137 = 5001.
				Port = (parts[4] << 8) + parts[5];
			}
			else
			{
				// In this mode the first DNS address of the server is sent with the command from
				// Strings.Get(452), and a 200 reply lets the data socket connect to server on the
				// control port.
				Address = Dns.GetHostEntry(server).AddressList[0].ToString();
				FtpReply reply;
				reply = SendCommand(Strings.Get(452) + Address);
				if(reply.Code != 200)
				{
					throw new FtpException(reply.Message);
				}
				Address = server;
				Port = port;
			}
			Socket ret = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
			// In passive mode dataAddress is set, so no DNS lookup happens here.
			IPEndPoint DestEndPoint = new IPEndPoint(dataAddress != null ? dataAddress : Dns.GetHostEntry(Address).AddressList[0], Port);
			try
			{
				ret.Connect(DestEndPoint);
			}
			catch(Exception exc)
			{
				throw new FtpException(Strings.Get(463));
			}
			#endregion
			// Every data connection adds this one-second pause before the caller sends its
			// command.
			Thread.Sleep(1000);
			return ret;
		}
		
		/// <summary>
		/// Replaces the shared buffer, so the new size applies to control replies and to file
		/// transfer chunks alike.
		/// </summary>
		public int BufferSize
		{
			get
			{
				return buffer.Length;
			}
			set
			{
				buffer = new byte[value];
			}
		}
		
		public ListingFormat DirectoryFormat
		{
			get
			{
				return directoryFormat;
			}
		}
		
		/// <summary>
		/// Reports false without touching the socket while not logged in.
		/// </summary>
		public bool IsConnected
		{
			get
			{
				if(loggedIn)
				{
					return controlSocket.Connected;
				}
				return false;
			}
		}
		
		public int Port
		{
			get
			{
				return port;
			}
			set
			{
				// Port and Server cannot change during a session; call Disconnect first.
				if(loggedIn)
				{
					throw new FtpException(Strings.Get(524));
				}
				port = value;
			}
		}
		
		public string Server
		{
			get
			{
				return server;
			}
			set
			{
				if(loggedIn)
				{
					throw new FtpException(Strings.Get(593));
				}
				server = value;
			}
		}
		
		public string WorkingDirectory
		{
			get
			{
				// Requires login. The directory is the text between the first two occurrences of
				// Strings.Get(778) in the reply message: with marker M, the message M/pubM rest
				// yields /pub. A message with fewer than two markers makes the second Substring
				// throw ArgumentOutOfRangeException.
				string str = "";
				int loc = 0;
				if(!loggedIn)
				{
					throw new FtpException(Strings.Get(662));
				}
				str = SendCommand(Strings.Get(771)).Message;
				loc = str.IndexOf(Strings.Get(778)) + 1;
				str = str.Substring(loc);
				loc = str.IndexOf(Strings.Get(778));
				str = str.Substring(0, loc);
				return str;
			}
			set
			{
				// An empty value is replaced by Strings.Get(781). While not logged in, the value
				// is silently ignored; otherwise only reply 250 is accepted.
				if(value == "")
				{
					value = Strings.Get(781);
				}
				if(loggedIn)
				{
					FtpReply reply;
					reply = SendCommand(Strings.Get(327) + value);
					if(reply.Code != 250)
					{
						if(throwExceptions)
						{
							throw new FtpException(reply.Message);
						}
						else
						{
							return;
						}
					}
				}
			}
		}
		
		public string UserName
		{
			get
			{
				return userName;
			}
		}
		
		public int Timeout
		{
			get
			{
				return timeout;
			}
			set
			{
				// Only positive values are accepted; the value is the number of milliseconds
				// ReadReply's Poll waits.
				if(value <= 0)
				{
					throw new ArgumentOutOfRangeException(Strings.Get(784));
				}
				
				timeout = value;
				
			}
		}
		
		public TransferType TransferType
		{
		
			get
			{
				return transferType;
			}
			
			set
			{
				// The field changes before the command is sent, so it keeps the new value even if
				// the server rejects it; 200 is the only accepted reply.
				transferType = value;
				FtpReply reply;
				if(transferType == TransferType.Ascii)
				{
					reply = SendCommand(Strings.Get(823));
				}
				else
				{
					reply = SendCommand(Strings.Get(836));
				}
				if(reply.Code != 200)
				{
					if(throwExceptions)
					{
						throw new FtpException(reply.Message);
					}
					else
					{
						return;
					}
				}
			}   
		}
	}
}

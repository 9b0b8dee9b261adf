/*
 * Keeps one TCP link to InitApp.host, sends newline-terminated UTF-8 commands, and turns each line
 * the server sends into updates of static InitApp fields. beginConnect starts a thread running
 * TcpClient, which connects and starts an asynchronous receive; Receive handles each chunk and
 * then re-arms itself. Start schedules CheckConnect, which sends a heartbeat while Thre_Run is set
 * and the user is logged in, and reconnects once no data has arrived for 30 seconds and the socket
 * reports it is no longer connected. The handshake runs server "login" → APPLogin, server APPLogin
 * → APPVerify with a CRC16, and APPVerify:0 → optional APPConnect3D for the bound printer.
 */
using UnityEngine;
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Text;
using System.Collections.Generic;

[Serializable]
public class ServerConnection : MonoBehaviour
{
		/// <summary>
		/// Static, so the static Send and Closed use the same socket as the instance; it is null
		/// until TcpClient runs and again after Closed.
		/// </summary>
		[NonSerialized]
		static Socket clientSocket;
		IPAddress ipAddress;
		IPEndPoint ipEndpoint;
		bool isConnection = false;
		/// <summary>
		/// Receive buffer; its first receiveNum bytes are an unfinished line kept from the last
		/// chunk.
		/// </summary>
		byte[] ReceiveData;
		int receiveNum;
		/// <summary>
		/// Ticks of the last received chunk or of the last connect start; CheckConnect measures the
		/// 30-second silence from here.
		/// </summary>
		long preTimestamp;
		Thread client;
		/// <summary>
		/// Gates CheckConnect: beginConnect and modify set it, and a failed connect clears it.
		/// </summary>
		bool Thre_Run = false;
		/// <summary>
		/// Set when APPConnect3D is sent after verification, so the reply to that request does not
		/// leave its text in InitApp.Con_str.
		/// </summary>
		bool TimeOut_C = false;
		public virtual void Start ()
		{
				// The device ID is sent as the first field of every APPLogin message.
				InitApp.IdentificationCode = SystemInfo.deviceUniqueIdentifier;
				// Unity calls CheckConnect by name, first after 3 seconds and then every 5
				// seconds.
				InvokeRepeating ("CheckConnect", 3, 5);
		}
	
		public virtual void Update ()
		{
		}

		public virtual void beginConnect ()
		{
				// Resetting the timestamp keeps CheckConnect from starting another reconnect for
				// the next 30 seconds.
				preTimestamp = System.DateTime.Now.Ticks;
				client = new Thread (TcpClient);
				Thre_Run = true;
				client.Start ();
		}

		public virtual void modify (bool r_bool)
		{
				// Pauses or resumes heartbeats and reconnects only; the socket is left as it is.
				Thre_Run = r_bool;
		}

		public virtual void CheckConnect ()
		{
				if (Thre_Run) {
						if (InitApp.User_isLogin) {
								// A tick is 100 ns, so 300000000 ticks is 30 seconds: with the
								// last data 31 s ago the test passes, and at 29 s it does not.
								if (System.DateTime.Now.Ticks - preTimestamp > 300000000L) {
										// A null socket, as left by Closed, is never reconnected
										// here.
										if (clientSocket != null && clientSocket.Connected == false) {
												print ("重连");
												Closed ();
												// Reconnects on a new thread as at log-in, so the DNS
												// lookup and Connect do not block the frame.
												beginConnect ();
												// Drops any partial line left over from the old
												// link.
												receiveNum = 0;
										}
								}	
								print ("BEAT:------------------------------------");
								// Sent on every check while logged in, even right after a
								// reconnect starts; Send swallows the error.
								Send ("BEAT:");
						}
			
				}	
		}

		public static void Send (string str)
		{
				// The newline ends the message, the same line framing that Receive uses for
				// incoming data.
				str = str + "\n";
				print ("Send>>>" + str);
				byte[] sendData = Encoding.UTF8.GetBytes (str);

				try{
				// A blocking send on the caller's thread; a null or closed socket throws, and the
				// catch only logs it, so callers never learn of a failed send.
				clientSocket.Send (sendData, sendData.Length, SocketFlags.None);
			}catch(Exception){
				
				Debug.Log("send message error");
				
			}
		}

		public virtual void TcpClient ()
		{

				// Starts at 1024 bytes; Receive doubles it when a line fills it.
				ReceiveData = new byte[128 * 8];
				receiveNum = 0;

				try {
						clientSocket = new Socket (AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);//创建Clientsocket对象.
						// Uses the first address DNS returns; with an IPv6-first result the InterNetwork
						// socket cannot reach it.
						ipAddress = IPAddress.Parse (Dns.GetHostEntry (InitApp.host).AddressList [0].ToString ());
						ipEndpoint = new IPEndPoint (ipAddress, InitApp.port_old);
						// Connect blocks only this worker thread, not Unity's main thread.
						clientSocket.Connect (ipEndpoint);
			
						// The callback runs on a thread-pool thread, so every InitApp write in
						// Receive happens off Unity's main thread.
						clientSocket.BeginReceive (ReceiveData, 0, ReceiveData.Length, SocketFlags.None, new AsyncCallback (Receive), null);        //开始接收

				} catch (SocketException) {
						clientSocket.Close ();
						print ("Thread---stop");
						// On a failed connect the heartbeat checks stop until beginConnect runs
						// again; a plain flag, as this may run on the connect thread.
						Thre_Run = false;
				}

		}

		void Receive (IAsyncResult AR)            //监听回调
		{


				try {
						int REnd = clientSocket.EndReceive (AR);       //接收数据
						// 0 bytes: the server closed the link; re-arming would complete at once, over and over.
						// The next failed heartbeat marks the socket not connected and CheckConnect reconnects.
						if (REnd == 0) return;
						if (REnd > 0) {

								// Any data, a bare heartbeat echo included, restarts
								// CheckConnect's 30-second timeout.
								preTimestamp = DateTime.Now.Ticks;
				
								// receiveNum bytes of a line not yet complete wait at the buffer's start:
								// only the lines up to the last newline are read, the rest is kept.
								receiveNum += REnd;
								// For example, with "BEAT:\nAPP" in the buffer and receiveNum 9,
								// the newline is at index 5, so lineEnd is 6, "BEAT:\n" is decoded
								// and "APP" (3 bytes) moves to the start; with no newline, lineEnd
								// is 0 and every byte is kept.
								int lineEnd = Array.LastIndexOf (ReceiveData, (byte)'\n', receiveNum - 1) + 1;
								string BufferData = Encoding.UTF8.GetString (ReceiveData, 0, lineEnd);
								receiveNum -= lineEnd;
								Array.Copy (ReceiveData, lineEnd, ReceiveData, 0, receiveNum);
								// A buffer filled by one unfinished line is doubled, e.g. 1024 to
								// 2048, so the next receive has room after it.
								if (receiveNum == ReceiveData.Length) Array.Resize (ref ReceiveData, receiveNum * 2);
				
								// Drops the last character, the trailing newline, before splitting
								// into lines.
								string ss = BufferData.Substring (0, Math.Max (0, BufferData.Length - 1));
								// An empty buffer gives ss empty, and Split yields a single empty
								// line that matches no branch.
								string[] Buffer = ss.Split ("\n" [0]);
								print ("Encoding.ASCII.GetString(ReceiveData, 0, REnd)==========" + ss);
				
								// The branches are tried in order and the first whose test passes
								// handles the line; most tests use Contains, so a tag matches
								// anywhere in the line.
								for (int i = 0; i < Buffer.Length; i++) {
										try {
						
										// Reply with device ID, version and user ID, separated by
										// "|".
										if (Buffer [i] == "login") {			
												Send ("APPLogin:" + InitApp.IdentificationCode + "|" + InitApp.VerId + "|" + InitApp.User_ID);
										} else if (Buffer [i].Contains ("APPLogin:")) {	
												// A line from the server containing APPLogin: is
												// answered with a CRC16 of a fixed prefix followed
												// by the whole line.
												byte[] buffer = Encoding.Default.GetBytes ("APP_VERIFY_KEY_PLACEHOLDER" + Buffer [i]);
												// Formats the checksum as lowercase hexadecimal with
												// no padding.
												string recrc16 = System.Convert.ToString (CRC16.GetCRC16 (buffer), 16);
												Send ("APPVerify:" + recrc16);
										} else if (Buffer [i].Contains ("APPVerify:")) {	
												// Code 0 marks the server verified, 3 sets the
												// serial-number lock, 2 repeats the login; any other
												// code is ignored.
												if (Buffer [i] == "APPVerify:0") {	
														InitApp._Server = true;
														// Once verified, asks to connect to the printer
														// bound earlier, if a binding ID is set.
														if (!InitApp.Current_BindingPrinter_Id.Equals (string.Empty)) {
																string str = "APPConnect3D:" + InitApp.User_ID + "|" + InitApp.Current_BindingPrinter_Id;
																Send (str);
																TimeOut_C = true;
														}
												} else if (Buffer [i] == "APPVerify:3") {	
														InitApp.SerialNumberLock = true;
												} else if (Buffer [i] == "APPVerify:2") {
					
														Send ("APPLogin:" + InitApp.IdentificationCode + "|" + InitApp.VerId + "|" + InitApp.User_ID);
												}
										} else if (Buffer [i] == "APPBind3D:0" || Buffer [i] == "APPBind3D:1" || Buffer [i] == "APPBind3D:2" || Buffer [i] == "APPBind3D:3") {
												// Only these four exact replies are stored; other
												// APPBind3D lines fall through to the later tests.
												InitApp.BD_Str = Buffer [i];
							
										} else if (Buffer [i].Contains ("APPConnect3D:")) {	
												InitApp.Con_str = Buffer [i];
												// The reply to the request sent at verification is
												// cleared from Con_str, but the IsConnect and
												// machine fields below are still updated.
												if (TimeOut_C) {
														TimeOut_C = false;
														InitApp.Con_str = string.Empty;
												}
												if (Buffer [i].Contains ("APPConnect3D:0")) {	
														InitApp.IsConnect = true;		
														// A success reply needs at least 12 "|" fields;
														// fewer throws and the line is dropped.
														string[] arrTemp = Buffer [i].Split ("|" [0]);
														// The fields are assigned in order, so a reply with
														// 6 fields sets IsConnect and fields 1 to 5 before
														// the index error drops the rest; field 11 is both
														// the binding ID and Help_SN.
														InitApp.Machines_Show_L = arrTemp [1];
														InitApp.Machines_Show_W = arrTemp [2];
														InitApp.Machines_Show_H = arrTemp [3];
														InitApp.Machines_Nozzle_Diameter = arrTemp [4];
														InitApp.Machines_Actual_L = arrTemp [5];
														InitApp.Machines_Actual_W = arrTemp [6];
														InitApp.Machines_Actual_H = arrTemp [7];
														InitApp.Machines_LED_Ver = arrTemp [8];
														InitApp.Machines_Wire_Diameter = arrTemp [9];
														InitApp.Goods_version = arrTemp [10];
														InitApp.Current_BindingPrinter_Id = arrTemp [11];
														InitApp.Help_SN = arrTemp [11];
												} else {
														// Any other APPConnect3D reply clears the connection
														// and the binding.
														InitApp.Help_SN = string.Empty;
														InitApp.IsConnect = false;
														InitApp.Current_BindingPrinter_Id = string.Empty;
												}	
				
										} else if (Buffer [i].Contains ("BEAT:")) {	
												// A bare "BEAT:" is the server's echo of the
												// heartbeat and changes nothing.
												if (Buffer [i] == "BEAT:") {
												} else {
														// Strips the 5-character "BEAT:" tag; fields 0 to 10
														// are required, and a non-numeric status in field 2
														// throws and drops the line.
														string[] BEATTemp = Buffer [i].Substring (5).Split ("|" [0]);
								
														InitApp.Target_Tem = BEATTemp [0];
														InitApp.Current_Tem = BEATTemp [1];
														InitApp.Print_Status = BEATTemp [2];
														if (int.Parse (InitApp.Print_Status) == 0) {
																InitApp.Printing = false;
														} else {
																InitApp.Printing = true;
														}
								
														InitApp.Supp_flow = BEATTemp [3];
														InitApp.Current_Layer = BEATTemp [4];
														InitApp.Speed_pro = BEATTemp [5];
														InitApp.Printed_Data = BEATTemp [6];
														InitApp.Printing_Time = BEATTemp [7];
														// The invariant culture makes "0.5" parse the same
														// whatever the device locale.
														InitApp.Offset = float.Parse (BEATTemp [8], System.Globalization.CultureInfo.InvariantCulture);
														InitApp.Fan_floor_speed = BEATTemp [9];
														InitApp.Fan_print_speed = BEATTemp [10];
														// A twelfth field marks the newer format: newClient
														// becomes 1 and field 11 sets OrHot; with exactly 11
														// fields newClient is 0.
														if (BEATTemp.Length >= 12) {
																InitApp.newClient = 1;
																if (int.Parse (BEATTemp [11]) == 1) {
																		InitApp.OrHot = true;
																} else {
																		InitApp.OrHot = false;
																}
														} else {
																InitApp.newClient = 0;
														}
								
														// A pending offset flag clears once the reported
														// offset exactly equals ls_Offset.
														if (InitApp.Offset_bool && InitApp.ls_Offset == InitApp.Offset) {
																InitApp.Offset_bool = false;
																InitApp.ls_Offset = InitApp.Offset;
														}
												}
						
										} else if (Buffer [i].Contains ("APPPrint:")) {	
												InitApp.Print_Msg = Buffer [i];
										} else if (Buffer [i].Contains ("showPhoto:")) {	
												// 10 is the length of "showPhoto:", so the tag must
												// start the line.
												InitApp.ShowPhoto_Msg = Buffer [i].Substring (10);
												print ("----------InitApp.ShowPhoto_Msg-------------" + InitApp.ShowPhoto_Msg);
										} else if (Buffer [i].Contains ("APPDisConnect3D:")) {	
												InitApp.DisCon_str = Buffer [i];
										} else if (Buffer [i].Contains ("APPUnbind3D:")) {	
												InitApp.Unbind_str = Buffer [i];
							
										} else if (Buffer [i].Contains ("SliceParams:")) {	
									
												// 12 is the length of "SliceParams:"; Slice_Dicboo
												// is set before parsing, so a missing printTotalTime
												// or printMode key still leaves it true when the
												// line is dropped.
												string sd = Buffer [i].Substring (12);
												InitApp.Slice_Dicboo = true;
												InitApp.Slice_Dic = MiniJSON.Json.Deserialize (sd) as Dictionary<string,object>;
												InitApp.allTime = (string)InitApp.Slice_Dic ["printTotalTime"];
									
												var printModeValue = InitApp.Slice_Dic ["printMode"];
												// printMode may arrive as a JSON string or a number;
												// either way it becomes text for int.Parse.
												var printMode = printModeValue is string ? (string)printModeValue : (string)System.Convert.ChangeType (printModeValue, typeof(string));
								
												if (int.Parse (printMode) == 0) {
														InitApp.Printing = false;
												} else {
														InitApp.Printing = true;
												}
										} else if (Buffer [i].Contains ("wifiPrintStart:")) {	
												// 15 is the length of "wifiPrintStart:".
												InitApp.fileSizesta = Buffer [i].Substring (15);
									
										} else if (Buffer [i].Contains ("downloading:")) {	
												// 12 is the length of "downloading:".
												InitApp.fileSizeing = Buffer [i].Substring (12);
									
										} else if (Buffer [i].Contains ("downloaded:")) {	
												// This and the flags below are only ever set true
												// here; this class never clears them.
												InitApp.fileSizeed = true;
									
										} else if (Buffer [i].Contains ("Error:")) {	
												InitApp.Error = true;
									
										} else if (Buffer [i].Contains ("downloaderror:")) {	
												InitApp.DownToPrintError = true;
									
										} else if (Buffer [i].Contains ("ReadyToPrint:")) {	
												// 13 is the length of "ReadyToPrint:".
												InitApp.NoprintOrPrint = Buffer [i].Substring (13);
									
										} else if (Buffer [i].Contains ("StopPrint:")) {	
												InitApp.StopPrint = true;
										} else if (Buffer [i].Contains ("PausePrint:")) {	
												InitApp.PausePrint = true;
										} else if (Buffer [i].Contains ("ResumePrint:")) {	
												InitApp.ResumePrint = true;
										} else if (Buffer [i].Contains ("IsHeating:")) {	
												InitApp.IsHeating = true;
					
										} else if (Buffer [i].Contains ("Wait:")) {	
												InitApp.Wait = true;
										} else if (Buffer [i].Contains ("3DBindEsc:")) {	
												InitApp.PrintUnBind = Buffer [i];
										}
										} catch (Exception) {
												// A malformed line is dropped; the lines after it are still read.
										}
								}
						}		

						// Re-arms receiving only when the socket did not fail; after the catch no
						// further data is read.
						clientSocket.BeginReceive (ReceiveData, receiveNum, ReceiveData.Length - receiveNum, SocketFlags.None, 
						new AsyncCallback (Receive), null);        //开始接收
			
				} catch (Exception) {
						// A socket error ends this receive loop.
						isConnection = false;
				}

		}

		/// <summary>
		/// Static, so any script can end the session; the socket is nulled even when it was not
		/// connected, which also stops CheckConnect from reconnecting.
		/// </summary>
		public static void Closed ()
		{
				// The APPOut: logout line goes only over a socket that is still connected.
				if (clientSocket != null && clientSocket.Connected) {
						Send ("APPOut:");
						clientSocket.Shutdown (SocketShutdown.Both);
						clientSocket.Close ();
				}
				clientSocket = null;	
		}
}

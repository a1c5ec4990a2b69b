using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Win32;
using PeltezaHeadset;

namespace RalleVex
{
	internal static partial class CSDKCoreAuxFuncns
	{

		/// <summary>
		/// Returns the socket-connected event bytes without sending them. It returns null for a
		/// null socket.
		/// </summary>
		public static byte[] sendConnectedMessage(Socket f_hClientSocket, ref string l_hStrMessage)
		{
			byte[] result;
			if (null == f_hClientSocket)
			{
				result = null;
			}
			else
			{
				BravaRio.CEvtSocketConnected cEvtSocketConnected = new BravaRio.CEvtSocketConnected();
				byte[] messageString = cEvtSocketConnected.getMessageString();
				result = messageString;
			}
			return result;
		}

		/// <summary>
		/// Looks up the ID by exact, culture-sensitive name comparison (String.CompareTo). It
		/// returns an empty string when no name matches, and the first match wins if names repeat.
		/// A null list throws.
		/// </summary>
		public static string getSoftphoneID(string f_hStrVendorSFName, List<CVSFInfo> f_hlstRegisteredSF)
		{
			CVSFInfo cvsfinfo = null;
			string result = null;
			cvsfinfo = null;
			result = string.Empty;
			checked
			{
				List<CVSFInfo>.Enumerator enumerator = f_hlstRegisteredSF.GetEnumerator();
				while (enumerator.MoveNext())
				{
					cvsfinfo = enumerator.Current;
					if (0 == f_hStrVendorSFName.CompareTo(cvsfinfo.getSoftphoneName()))
					{
						result = cvsfinfo.getSoftphoneID();
						break;
					}
				}
				return result;
			}
		}

		/// <summary>
		/// Finds the softphone whose client socket equals the one given. It returns an empty string
		/// for a null socket, a null list, an empty list, or no match. Each entry must hold a
		/// non-null socket, because Equals is called on it.
		/// </summary>
		public static string getSoftphoneID(Socket f_hClientSocket, List<CVSFInfo> f_hlstRegisteredSF)
		{
			string result = null;
			CVSFInfo cvsfinfo = null;
			Socket socket = null;
			result = string.Empty;
			checked
			{
				string result2;
				if (null == f_hClientSocket || null == f_hlstRegisteredSF)
				{
					result2 = result;
				}
				else if (f_hlstRegisteredSF.Count <= 0)
				{
					result2 = result;
				}
				else
				{
					List<CVSFInfo>.Enumerator enumerator = f_hlstRegisteredSF.GetEnumerator();
					while (enumerator.MoveNext())
					{
						cvsfinfo = enumerator.Current;
						socket = cvsfinfo.getClientSocket();
						if (socket.Equals(f_hClientSocket))
						{
							result = cvsfinfo.getSoftphoneID();
							break;
						}
					}
					result2 = result;
				}
				return result2;
			}
		}

		/// <summary>
		/// Returns the first entry whose ID matches with ordinal == comparison, or null. Callers
		/// that lock on the result's socket need a registered ID.
		/// </summary>
		public static CVSFInfo getSoftphoneFromID(string f_hStrSFID, List<CVSFInfo> f_hlstRegisteredSF)
		{
			CVSFInfo cvsfinfo = null;
			CVSFInfo result = null;
			cvsfinfo = null;
			result = null;
			CVSFInfo result2;
			checked
			{
				List<CVSFInfo>.Enumerator enumerator = f_hlstRegisteredSF.GetEnumerator();
				while (enumerator.MoveNext())
				{
					cvsfinfo = enumerator.Current;
					if (cvsfinfo.getSoftphoneID() == f_hStrSFID)
					{
						result = cvsfinfo;
						break;
					}
				}
				result2 = result;
			}
			return result2;
		}

		/// <summary>
		/// Returns the list index of the first matching ID, or -1. An empty list gives -1 because
		/// the loop bound is -1.
		/// </summary>
		public static int getSoftphoneIndexFromID(string f_hStrSFID, List<CVSFInfo> f_hlstRegisteredSF)
		{
			checked
			{
				int num = f_hlstRegisteredSF.Count - 1;
				CVSFInfo cvsfinfo = null;
				int result = -1;
				int num2 = 0;
				while (num2 <= num)
				{
					cvsfinfo = f_hlstRegisteredSF[num2];
					if (0 == string.Compare(cvsfinfo.getSoftphoneID(), f_hStrSFID))
					{
						result = num2;
						break;
					}
					num2++;
				}
				return result;
			}
		}

		/// <summary>
		/// Returns the first registered softphone that reports no HSU connection, or an empty
		/// string if every one does or the list is empty.
		/// </summary>
		public static string getVSFIDNotConnectedToHSU(List<CVSFInfo> f_hlstRegisteredSF)
		{
			CVSFInfo cvsfinfo = null;
			checked
			{
				string result;
				using (List<CVSFInfo>.Enumerator enumerator = f_hlstRegisteredSF.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						cvsfinfo = enumerator.Current;
						if (!cvsfinfo.isHSUConnected())
						{
							result = cvsfinfo.getSoftphoneID();
							return result;
						}
					}
				}
				result = string.Empty;
				return result;
			}
		}

		/// <summary>
		/// Returns the name of the first softphone with this ID, or an empty string if none
		/// matches.
		/// </summary>
		public static string getSoftphoneNameFromID(string f_hStrSFID, List<CVSFInfo> f_hlstRegisteredSF)
		{
			CVSFInfo cvsfinfo = null;
			string result = null;
			cvsfinfo = null;
			result = string.Empty;
			string result2;
			checked
			{
				List<CVSFInfo>.Enumerator enumerator = f_hlstRegisteredSF.GetEnumerator();
				while (enumerator.MoveNext())
				{
					cvsfinfo = enumerator.Current;
					if (cvsfinfo.getSoftphoneID() == f_hStrSFID)
					{
						result = cvsfinfo.getSoftphoneName();
						break;
					}
				}
				result2 = result;
			}
			return result2;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool isValidSoftphone(string f_hStrSFID, List<CVSFInfo> f_hlstRegisteredSF)
		{
			checked
			{
				bool result;
				using (List<CVSFInfo>.Enumerator enumerator = f_hlstRegisteredSF.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						CVSFInfo cvsfinfo = enumerator.Current;
						bool flag = 0 == f_hStrSFID.CompareTo(cvsfinfo.getSoftphoneID());
						if (flag)
						{
							result = true;
							return result;
						}
					}
				}
				result = false;
				return result;
			}
		}

		/// <summary>
		/// A softphone counts as registered if its vendor name maps to a non-empty ID.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool isSoftphoneAlreadyRegistered(string f_hStrSFName, List<CVSFInfo> f_hlstRegisteredSF)
		{
			string text = null;
			text = CSDKCoreAuxFuncns.getSoftphoneID(f_hStrSFName, f_hlstRegisteredSF);
			bool result;
			if (string.IsNullOrEmpty(text))
			{
				result = false;
			}
			else
			{
				result = true;
			}
			return result;
		}

		/// <summary>
		/// Registers a new softphone from a parsed ReqEstablishConnection. It returns false, and
		/// adds nothing, when a softphone with the same vendor name is already registered. The
		/// return code is always set to 0 here. The message object must be a
		/// CReqEstablishConnection, otherwise the as-cast yields null and the member access throws.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool addSoftphoneToList(CParsedMessageBundle f_hMsgBundle, ref IxbeDor.ReturnCode f_nReturnCode, int f_nNewSFID, List<CVSFInfo> f_hlstRegisteredSF, IVSFEventListener f_hEvtListener)
		{
			BravaRio.CReqEstablishConnection cReqEstablishConnection = null;
			string text;
			CVSFInfo cvsfinfo;
			bool result;
			checked
			{
				text = null;
				cvsfinfo = null;
				f_nReturnCode = (IxbeDor.ReturnCode)0;
				cReqEstablishConnection = (f_hMsgBundle.m_hMessageObject as BravaRio.CReqEstablishConnection);
				bool flag = CSDKCoreAuxFuncns.isSoftphoneAlreadyRegistered(cReqEstablishConnection.m_hStrVendorSFName, f_hlstRegisteredSF);
				if (flag)
				{
					result = false;
				}
				else
				{
					cvsfinfo = new CVSFInfo(f_hEvtListener, f_nNewSFID, cReqEstablishConnection.isMuteSupported(), cReqEstablishConnection.isRedialSupported(), cReqEstablishConnection.isOffHookSupported(), cReqEstablishConnection.isHoldSupported());
					cvsfinfo.setAsClientSocket(f_hMsgBundle.m_hClientSocket);
					text = string.Empty;
					// The stored entry uses the default icon when the request gives none. The file
					// at line 264 still gets the path exactly as the request sent it, which can be
					// empty.
					bool flag2 = !string.IsNullOrEmpty(cReqEstablishConnection.m_hStrSFIconImagePath);
					if (flag2)
					{
						text = cReqEstablishConnection.m_hStrSFIconImagePath;
					}
					else
					{
						text = CCommonUtilities.getDefaultIconPath();
					}
					cvsfinfo.setSoftphoneDetails(cReqEstablishConnection.m_hStrVendorSFName, text);
					// The entry is added to the in-memory list before it is written to the file,
					// so a failure while writing leaves it registered in memory.
					f_hlstRegisteredSF.Add(cvsfinfo);
					CSDKCoreAuxFuncns.storeVSFInfoInFile(f_nNewSFID, cReqEstablishConnection.m_hStrVendorSFName, cReqEstablishConnection.m_hStrSFIconImagePath);
					result = true;
				}
				return result;
			}
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool removeSoftphoneFromList(string f_hStrSoftPhoneId, List<CVSFInfo> f_hlstRegisteredSF)
		{
			checked
			{
				int num = CSDKCoreAuxFuncns.getSoftphoneIndexFromID(f_hStrSoftPhoneId, f_hlstRegisteredSF);
				bool result;
				if (num < 0)
				{
					result = false;
				}
				else
				{
					f_hlstRegisteredSF.RemoveAt(num);
					CSDKCoreAuxFuncns.removeVSFInfoFromFile(Convert.ToInt32(f_hStrSoftPhoneId));
					result = true;
				}
				return result;
			}
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool removeSoftphoneFromList(CParsedMessageBundle f_hMsgBundle, ref IxbeDor.ReturnCode f_nReturnCode, List<CVSFInfo> f_hlstRegisteredSF)
		{
			BravaRio.CReqTerminateConnection cReqTerminateConnection = null;
			f_nReturnCode = (IxbeDor.ReturnCode)0;
			cReqTerminateConnection = (f_hMsgBundle.m_hMessageObject as BravaRio.CReqTerminateConnection);
			return CSDKCoreAuxFuncns.removeSoftphoneFromList(cReqTerminateConnection.m_hStrSoftPhoneId, f_hlstRegisteredSF);
		}

		public static CVSFCall getCallObject(string f_hStrSFID, string f_hStrCallID, string f_hStrConfCallID, List<CVSFCall> f_hlstCallObj)
		{
			CVSFCall result;
			if (null == f_hlstCallObj)
			{
				result = null;
			}
			else if (string.IsNullOrEmpty(f_hStrSFID))
			{
				result = null;
			}
			else if (string.IsNullOrEmpty(f_hStrCallID) && string.IsNullOrEmpty(f_hStrConfCallID))
			{
				result = null;
			}
			else
			{
				int index = 0;
				CVSFCall cvsfcall = null;
				if (!string.IsNullOrEmpty(f_hStrCallID))
				{
					index = CSDKCoreAuxFuncns.getCallObjectIndex(f_hStrSFID, f_hStrCallID, f_hlstCallObj);
				}
				else if (!string.IsNullOrEmpty(f_hStrConfCallID))
				{
					index = CSDKCoreAuxFuncns.getConfCallObjectIndex(f_hStrSFID, f_hStrConfCallID, f_hlstCallObj);
				}
				checked
				{
					// The index helpers return -1 on no match, so the list is only indexed when a
					// match was found.
					if (index >= 0)
					{
						cvsfcall = f_hlstCallObj[index];
					}
					result = cvsfcall;
				}
			}
			return result;
		}

		public static CVSFCall getCallOfThisState(List<CVSFCall> f_hlstCallObj, IxbeDor.CallState f_eCallState)
		{
			CVSFCall cvsfcall = null;
			cvsfcall = null;
			int index = CSDKCoreAuxFuncns.get1stCallOfThisState(f_hlstCallObj, f_eCallState);
			checked
			{
				if (index >= 0)
				{
					cvsfcall = f_hlstCallObj[index];
				}
				return cvsfcall;
			}
		}

		/// <summary>
		/// Matches the given string against each call's call ID first, then its conference ID, so
		/// one string can find either kind of call. The first call matching either way wins,
		/// whatever its softphone.
		/// </summary>
		public static CVSFCall getCallWithThisID(List<CVSFCall> f_hlstCallObj, string f_hStrCallID)
		{
			int num;
			checked
			{
				num = f_hlstCallObj.Count - 1;
			}
			CVSFCall cvsfcall = null;
			cvsfcall = null;
			int num2 = 0;
			checked
			{
				while (num2 <= num)
				{
					bool flag = f_hlstCallObj[num2].getCallID() == f_hStrCallID;
					if (flag)
					{
						cvsfcall = f_hlstCallObj[num2];
						break;
					}
					else
					{
						bool flag2 = f_hlstCallObj[num2].getConfCallID() == f_hStrCallID;
						if (flag2)
						{
							cvsfcall = f_hlstCallObj[num2];
							break;
						}
					}
					num2++;
				}
				return cvsfcall;
			}
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool isThereACallOfThisState(List<CVSFCall> f_hlstCallObj, IxbeDor.CallState f_eCallState)
		{
			bool result;
			checked
			{
				if (null == f_hlstCallObj)
				{
					result = false;
				}
				else
				{
					int num = CSDKCoreAuxFuncns.get1stCallOfThisState(f_hlstCallObj, f_eCallState);
					bool flag = num < 0;
					if (flag)
					{
						result = false;
					}
					else
					{
						result = true;
					}
				}
				return result;
			}
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool isActiveOutgoingCall(List<CVSFCall> f_hlstCallObjects)
		{
			checked
			{
				bool result;
				if (null == f_hlstCallObjects)
				{
					result = false;
				}
				else
				{
					CVSFCall cvsfcall = null;
					using (List<CVSFCall>.Enumerator enumerator = f_hlstCallObjects.GetEnumerator())
					{
						while (enumerator.MoveNext())
						{
							cvsfcall = enumerator.Current;
							bool flag = cvsfcall.getCallState() != IxbeDor.CallState.IDLE && !cvsfcall.isCallIncoming();
							if (flag)
							{
								result = true;
								return result;
							}
						}
					}
					result = false;
				}
				return result;
			}
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool sendCallEvent(string f_hStrCallEvent, string f_hStrSFID, string f_hStrCallID, [MarshalAs(UnmanagedType.U1)] bool f_boIsConfCall, string f_hStrConfID, List<CVSFInfo> f_hlstRegisteredSF, string f_hStrMessage)
		{
			BravaRio.CEvtInCallAccepted cEvtInCallAccepted = null;
			BravaRio.CEvtInCallRejected cEvtInCallRejected = null;
			BravaRio.CEvtCallEnded cEvtCallEnded = null;
			CVSFInfo cvsfinfo = null;
			BravaRio.CEvtCallOnHold cEvtCallOnHold = null;
			BravaRio.CEvtHeldCallResumed cEvtHeldCallResumed = null;
			Socket socket = null;
			byte[] array = null;
			bool result;
			checked
			{
				cEvtInCallAccepted = null;
				cEvtInCallRejected = null;
				cEvtCallEnded = null;
				cvsfinfo = null;
				cEvtCallOnHold = null;
				cEvtHeldCallResumed = null;
				socket = null;
				array = null;
				bool flag = string.IsNullOrEmpty(f_hStrCallEvent) || string.IsNullOrEmpty(f_hStrSFID);
				if (flag)
				{
					result = false;
				}
				else
				{
					bool flag2 = string.IsNullOrEmpty(f_hStrCallID) && string.IsNullOrEmpty(f_hStrConfID);
					if (flag2)
					{
						result = false;
					}
					else
					{
						bool flag3 = null == f_hlstRegisteredSF;
						if (flag3)
						{
							result = false;
						}
						else
						{
							cvsfinfo = CSDKCoreAuxFuncns.getSoftphoneFromID(f_hStrSFID, f_hlstRegisteredSF);
							if (null == cvsfinfo)
							{
								return false;
							}
							// The softphone's client socket is used as the lock, so event sends to
							// one softphone are serialised and their bytes cannot interleave with
							// another sender that locks the same socket.
							lock (cvsfinfo.getClientSocket())
							{
								try
								{
									bool flag4 = 0 == f_hStrCallEvent.CompareTo("EvtInCallAccepted");
									if (flag4)
									{
										cEvtInCallAccepted = new BravaRio.CEvtInCallAccepted();
										cEvtInCallAccepted.setSoftphoneID(f_hStrSFID);
										cEvtInCallAccepted.setCallID(f_hStrCallID);
										cEvtInCallAccepted.setHeadsetPath(f_hStrMessage);
										array = cEvtInCallAccepted.getMessageString();
									}
									else
									{
										bool flag5 = 0 == f_hStrCallEvent.CompareTo("EvtInCallRejected");
										if (flag5)
										{
											cEvtInCallRejected = new BravaRio.CEvtInCallRejected();
											cEvtInCallRejected.setSoftphoneID(f_hStrSFID);
											cEvtInCallRejected.setCallID(f_hStrCallID);
											cEvtInCallRejected.setHeadsetPath(f_hStrMessage);
											array = cEvtInCallRejected.getMessageString();
										}
										else
										{
											bool flag6 = 0 == f_hStrCallEvent.CompareTo("EvtCallEnded");
											if (flag6)
											{
												cEvtCallEnded = new BravaRio.CEvtCallEnded();
												cEvtCallEnded.setSoftphoneID(f_hStrSFID);
												// For a conference call only the conference ID goes
												// into the ended event, and for an ordinary call
												// only the call ID.
												bool flag7 = f_boIsConfCall;
												if (flag7)
												{
													cEvtCallEnded.setConfID(f_hStrConfID);
												}
												else
												{
													cEvtCallEnded.setCallID(f_hStrCallID);
												}
												cEvtCallEnded.setHeadsetPath(f_hStrMessage);
												bool flag8 = null != cvsfinfo;
												if (flag8)
												{
													// Ending a call also clears the cached mute flag, so
													// the next call on this softphone starts unmuted.
													cvsfinfo.setMuteStatus(false);
												}
												array = cEvtCallEnded.getMessageString();
											}
											else
											{
												bool flag9 = 0 == f_hStrCallEvent.CompareTo("EvtCallOnHold");
												if (flag9)
												{
													cEvtCallOnHold = new BravaRio.CEvtCallOnHold();
													cEvtCallOnHold.setSoftphoneID(f_hStrSFID);
													cEvtCallOnHold.setCallID(f_hStrCallID);
													cEvtCallOnHold.setHeadsetPath(f_hStrMessage);
													array = cEvtCallOnHold.getMessageString();
												}
												else
												{
													bool flag10 = 0 == f_hStrCallEvent.CompareTo("EvtHeldCallResumed");
													if (flag10)
													{
														cEvtHeldCallResumed = new BravaRio.CEvtHeldCallResumed();
														cEvtHeldCallResumed.setSoftphoneID(f_hStrSFID);
														cEvtHeldCallResumed.setCallID(f_hStrCallID);
														cEvtHeldCallResumed.setHeadsetPath(f_hStrMessage);
														array = cEvtHeldCallResumed.getMessageString();
														// Pauses for 201 ms after the resume event is built
														// and before it is sent.
														Module1.Sleep(201U);
													}
												}
											}
										}
									}
									socket = cvsfinfo.getClientSocket();
									// Nothing is sent if the event name matched none of the known
									// names (the array is still null) or if the socket has closed.
									// In both cases the method returns false.
									bool flag11 = null != socket && socket.Connected && null != array;
									if (flag11)
									{
										socket.Send(array);
										result = true;
									}
									else
									{
										result = false;
									}
								}
								catch (Exception)
								{
									result = false;
								}
							}
						}
					}
				}
				return result;
			}
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool endAllActiveStateCalls(List<CVSFCall> f_hlstCallObj, List<CVSFInfo> f_hlstRegisteredSF)
		{
			CVSFCall cvsfcall = null;
			int num = 0;
			string text = null;
			cvsfcall = null;
			num = 0;
			text = string.Empty;
			checked
			{
				// The index only moves forward when the current call is kept. Removing an item
				// shifts the next item into the same slot, so that slot has to be checked again.
				// Advancing after a removal would skip a call.
				while (f_hlstCallObj.Count > num)
				{
					cvsfcall = f_hlstCallObj[num];
					// A call is ended if it is ACTIVE, or if it is an outgoing call that is not
					// IDLE (for example, still ringing out). Incoming calls that are not yet
					// active are kept.
					bool flag = IxbeDor.CallState.ACTIVE == cvsfcall.getCallState() || (!cvsfcall.isCallIncoming() && IxbeDor.CallState.IDLE != cvsfcall.getCallState());
					if (flag)
					{
						bool flag2 = cvsfcall.isConferenceCall();
						if (flag2)
						{
							// Conference calls are ended by their conference ID. Ordinary calls
							// are ended by their call ID with an empty conference ID. The return
							// value of the send is not checked, so the call is removed from the
							// list whether or not the event reached the softphone.
							CSDKCoreAuxFuncns.sendCallEvent("EvtCallEnded", cvsfcall.getSoftphoneID(), cvsfcall.getCallID(), true, cvsfcall.getConfCallID(), f_hlstRegisteredSF, text);
						}
						else
						{
							CSDKCoreAuxFuncns.sendCallEvent("EvtCallEnded", cvsfcall.getSoftphoneID(), cvsfcall.getCallID(), false, string.Empty, f_hlstRegisteredSF, text);
						}
						f_hlstCallObj.Remove(cvsfcall);
					}
					else
					{
						num++;
					}
				}
				return true;
			}
		}

		/// <summary>
		/// Gives one combined mute state for all registered softphones. A null list counts as "not
		/// muted".
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool getAllVSFMuteStatus(List<CVSFInfo> f_hlstRegisteredSF)
		{
			checked
			{
				bool result;
				if (null == f_hlstRegisteredSF)
				{
					result = false;
				}
				else
				{
					bool flag = false;
					CVSFInfo cvsfinfo = null;
					using (List<CVSFInfo>.Enumerator enumerator = f_hlstRegisteredSF.GetEnumerator())
					{
						while (enumerator.MoveNext())
						{
							cvsfinfo = enumerator.Current;
							bool flag2 = !flag && !cvsfinfo.getMuteStatus();
							// This works out to flag = flag || muted. Once any softphone reports
							// mute, flag stays true for the rest of the loop. So the result is
							// true if at least one registered softphone is muted, and false for an
							// empty list.
							flag = !flag2;
						}
					}
					result = flag;
				}
				return result;
			}
		}

		public static void setVSFMuteStatus(string f_hStrSFID, List<CVSFInfo> f_hlstRegisteredSF, [MarshalAs(UnmanagedType.U1)] bool f_boMuteStatus)
		{
			CVSFInfo cvsfinfo = null;
			cvsfinfo = CSDKCoreAuxFuncns.getSoftphoneFromID(f_hStrSFID, f_hlstRegisteredSF);
			bool flag = null == cvsfinfo;
			if (!flag)
			{
				bool flag2 = !cvsfinfo.isMuteSupported();
				if (!flag2)
				{
					cvsfinfo.setMuteStatus(f_boMuteStatus);
				}
			}
		}

		public static byte[] sendOffHookEvent(string f_hStrSFID, string f_hStrResponseID, List<CVSFInfo> f_hlstRegisteredSF, ref string f_hStrMessage, CHeadsetInfo f_hHeadset)
		{
			BravaRio.CEvtOffHook cEvtOffHook = null;
			CVSFInfo cvsfinfo = null;
			byte[] array = null;
			byte[] result;
			checked
			{
				cEvtOffHook = null;
				cvsfinfo = null;
				array = null;
				bool flag = string.IsNullOrEmpty(f_hStrSFID) || string.IsNullOrEmpty(f_hStrResponseID);
				if (flag)
				{
					result = array;
				}
				else
				{
					bool flag2 = null == f_hlstRegisteredSF;
					if (flag2)
					{
						result = array;
					}
					else
					{
						cvsfinfo = CSDKCoreAuxFuncns.getSoftphoneFromID(f_hStrSFID, f_hlstRegisteredSF);
						cEvtOffHook = new BravaRio.CEvtOffHook();
						cEvtOffHook.setSoftphoneID(f_hStrSFID);
						cEvtOffHook.setIDForResponse(f_hStrResponseID);
						bool flag3 = null != f_hHeadset;
						if (flag3)
						{
							cEvtOffHook.setHeadsetPath(f_hHeadset.m_hStrUSBHSPath);
						}
						array = cEvtOffHook.getMessageString();
						result = array;
					}
				}
				return result;
			}
		}

		public static byte[] sendOnHookEvent(string f_hStrSFID, string f_hStrResponseID, List<CVSFInfo> f_hlstRegisteredSF, ref string f_hStrMessage)
		{
			byte[] array = null;
			BravaRio.CEvtOnHook cEvtOnHook = null;
			CVSFInfo cvsfinfo = null;
			cEvtOnHook = null;
			array = null;
			checked
			{
				byte[] result;
				if (string.IsNullOrEmpty(f_hStrSFID) || string.IsNullOrEmpty(f_hStrResponseID))
				{
					result = array;
				}
				else
				{
					bool flag = null == f_hlstRegisteredSF;
					if (flag)
					{
						result = array;
					}
					else
					{
						cvsfinfo = CSDKCoreAuxFuncns.getSoftphoneFromID(f_hStrSFID, f_hlstRegisteredSF);
						cEvtOnHook = new BravaRio.CEvtOnHook();
						cEvtOnHook.setSoftphoneID(f_hStrSFID);
						array = cEvtOnHook.getMessageString();
						result = array;
					}
				}
				return result;
			}
		}

		public static byte[] redialLastUser(string f_hStrSFID, string f_hStrResponseID, List<CVSFInfo> f_hlstRegisteredSF, ref string f_hStrMessage, string f_hStrHeadsetPath)
		{
			BravaRio.CEvtRedialLastUser cEvtRedialLastUser = null;
			CVSFInfo cvsfinfo = null;
			byte[] array = null;
			byte[] result;
			checked
			{
				cEvtRedialLastUser = null;
				cvsfinfo = null;
				array = null;
				bool flag = string.IsNullOrEmpty(f_hStrSFID) || string.IsNullOrEmpty(f_hStrResponseID);
				if (flag)
				{
					result = array;
				}
				else
				{
					bool flag2 = null == f_hlstRegisteredSF;
					if (flag2)
					{
						result = array;
					}
					else
					{
						cvsfinfo = CSDKCoreAuxFuncns.getSoftphoneFromID(f_hStrSFID, f_hlstRegisteredSF);
						cEvtRedialLastUser = new BravaRio.CEvtRedialLastUser();
						cEvtRedialLastUser.setSoftphoneID(f_hStrSFID);
						cEvtRedialLastUser.setIDForResponse(f_hStrResponseID);
						cEvtRedialLastUser.setHeadsetPath(f_hStrHeadsetPath);
						array = cEvtRedialLastUser.getMessageString();
						result = array;
					}
				}
				return result;
			}
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool isSDKSupportedByHSU()
		{
			string text = null;
			string text2 = null;
			text = CSDKCoreAuxFuncns.getCurrentHSUVersion();
			text2 = CSDKCoreAuxFuncns.getSupportedHSUVersion();
			bool result;
			checked
			{
				if (string.IsNullOrEmpty(text))
				{
					result = true;
				}
				else
				{
					int num = CSDKCoreAuxFuncns.compareVersions(text, text2);
					bool flag = num < 0;
					if (flag)
					{
						result = false;
					}
					else
					{
						result = true;
					}
				}
				return result;
			}
		}

		public static byte[] sendMuteSFEvent(string f_hStrSFID, List<CVSFInfo> f_hlstRegisteredSF, string f_hStrMessage)
		{
			BravaRio.CEvtMuteSoftphone cEvtMuteSoftphone = null;
			CVSFInfo cvsfinfo = null;
			byte[] array = null;
			byte[] result;
			checked
			{
				cEvtMuteSoftphone = null;
				cvsfinfo = null;
				array = null;
				bool flag = string.IsNullOrEmpty(f_hStrSFID) || null == f_hlstRegisteredSF;
				if (flag)
				{
					result = array;
				}
				else
				{
					cvsfinfo = CSDKCoreAuxFuncns.getSoftphoneFromID(f_hStrSFID, f_hlstRegisteredSF);
					cEvtMuteSoftphone = new BravaRio.CEvtMuteSoftphone();
					cEvtMuteSoftphone.setSoftphoneID(f_hStrSFID);
					cEvtMuteSoftphone.setHeadsetPath(f_hStrMessage);
					array = cEvtMuteSoftphone.getMessageString();
					result = array;
				}
				return result;
			}
		}

		public static byte[] sendUnmuteSFEvent(string f_hStrSFID, List<CVSFInfo> f_hlstRegisteredSF, ref string f_hStrMessage)
		{
			BravaRio.CEvtUnmuteSoftphone cEvtUnmuteSoftphone = null;
			CVSFInfo cvsfinfo = null;
			byte[] array = null;
			byte[] result;
			checked
			{
				cEvtUnmuteSoftphone = null;
				cvsfinfo = null;
				array = null;
				bool flag = string.IsNullOrEmpty(f_hStrSFID) || null == f_hlstRegisteredSF;
				if (flag)
				{
					result = array;
				}
				else
				{
					cvsfinfo = CSDKCoreAuxFuncns.getSoftphoneFromID(f_hStrSFID, f_hlstRegisteredSF);
					cEvtUnmuteSoftphone = new BravaRio.CEvtUnmuteSoftphone();
					cEvtUnmuteSoftphone.setSoftphoneID(f_hStrSFID);
					cEvtUnmuteSoftphone.setHeadsetPath(f_hStrMessage);
					array = cEvtUnmuteSoftphone.getMessageString();
					result = array;
				}
				return result;
			}
		}

		public static byte[] sendHSConnecnEvent([MarshalAs(UnmanagedType.U1)] bool f_boHSConnected, CHeadsetInfo f_hHeadset, ref string f_hStrMessage)
		{
			byte[] result = null;
			IXMLMessageInterface ixmlMessageInterface = null;
			BravaRio.CEvtHeadsetConnected cEvtHeadsetConnected = null;
			BravaRio.CEvtHeadsetDisconnected cEvtHeadsetDisconnected = null;
			byte[] result2;
			checked
			{
				ixmlMessageInterface = null;
				cEvtHeadsetConnected = null;
				cEvtHeadsetDisconnected = null;
				result = null;
				bool flag = null == f_hHeadset;
				if (flag)
				{
					result2 = result;
				}
				else
				{
					ixmlMessageInterface = null;
					bool boHSConnected = f_boHSConnected;
					if (boHSConnected)
					{
						cEvtHeadsetConnected = new BravaRio.CEvtHeadsetConnected();
						cEvtHeadsetConnected.setHeadsetName(f_hHeadset.m_hStrHSName);
						cEvtHeadsetConnected.setHeadsetModel(f_hHeadset.m_hStrModel);
						cEvtHeadsetConnected.setHeadsetPath(f_hHeadset.m_hStrUSBHSPath);
						ixmlMessageInterface = cEvtHeadsetConnected;
					}
					else
					{
						cEvtHeadsetDisconnected = new BravaRio.CEvtHeadsetDisconnected();
						bool flag2 = null != f_hHeadset;
						if (flag2)
						{
							cEvtHeadsetDisconnected.setHeadsetName(f_hHeadset.m_hStrHSName);
							cEvtHeadsetDisconnected.setHeadsetModel(f_hHeadset.m_hStrModel);
							cEvtHeadsetDisconnected.setHeadsetPath(f_hHeadset.m_hStrUSBHSPath);
						}
						ixmlMessageInterface = cEvtHeadsetDisconnected;
					}
					result = ixmlMessageInterface.getMessageString();
					result2 = result;
				}
				return result2;
			}
		}

		public static int getPortNumberForCore()
		{
			TalsaZa.CSDKDataManager csdkdataManager = null;
			csdkdataManager = TalsaZa.CSDKDataManager.getInstance();
			csdkdataManager.read();
			int result;
			checked
			{
				int nXMLMsgListenerPort = csdkdataManager.m_hAppPDSData.m_nXMLMsgListenerPort;
				result = nXMLMsgListenerPort;
			}
			return result;
		}

		public static void modifyPortNumberInPDS(int f_nPortNumber)
		{
			TalsaZa.CSDKDataManager csdkdataManager = null;
			csdkdataManager = TalsaZa.CSDKDataManager.getInstance();
			csdkdataManager.read();
			int nXMLMsgListenerPort = csdkdataManager.m_hAppPDSData.m_nXMLMsgListenerPort;
			bool flag = nXMLMsgListenerPort != f_nPortNumber;
			checked
			{
				if (flag)
				{
					csdkdataManager.m_hAppPDSData.m_nXMLMsgListenerPort = f_nPortNumber;
					csdkdataManager.write("PortNumber", f_nPortNumber);
				}
			}
		}

		/// <summary>
		/// Returns the exception log path inside the logs folder and creates that folder first if
		/// it does not exist.
		/// </summary>
		public static string getExceptionLogFileName()
		{
			string text = null;
			string result = null;
			text = CCommonUtilities.getLogsFolder();
			bool flag = !Directory.Exists(text);
			checked
			{
				if (flag)
				{
					Directory.CreateDirectory(text);
				}
				result = string.Format("{0}\\Exception.log", text);
				return result;
			}
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool getLoggingSetting()
		{
			TalsaZa.CSDKDataManager csdkdataManager = null;
			csdkdataManager = TalsaZa.CSDKDataManager.getInstance();
			csdkdataManager.read();
			checked
			{
				bool boLogEntriesToFile = csdkdataManager.m_hAppPDSData.m_boLogEntriesToFile;
				return boLogEntriesToFile;
			}
		}

		public static byte[] sendListenerClosedEvent(Socket l_hSocket, string f_hStrReason)
		{
			BravaRio.CEvtListenerClosed cEvtListenerClosed = null;
			byte[] array = null;
			byte[] result;
			checked
			{
				cEvtListenerClosed = null;
				array = null;
				string text = string.Empty;
				cEvtListenerClosed = new BravaRio.CEvtListenerClosed();
				cEvtListenerClosed.setReason(f_hStrReason);
				array = cEvtListenerClosed.getMessageString();
				result = array;
				return result;
			}
		}

		public static void showHSUNotSupportedMsg()
		{
			string point = null;
			string point2 = null;
			point = IxbeDor.CSDKStringDefines.SDK_NOT_SUPPORTED_BY_HSU_VERSION_MESSAGE;
			point2 = IxbeDor.CSDKStringDefines.SDK_APPLICATION_NAME;
			// The message box is shown on the default desktop, so it can appear even when the
			// process has no window of its own.
			MessageBox.Show(point, point2, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
		}

		public static byte[] getAckString(string f_hStrMessageName, string f_hStrSFID, XmlDefines.XMLMessageType f_eMessageType, CParsedMessageBundle f_hMsgObject, IxbeDor.ReturnCode f_nReturnCode)
		{
			byte[] array = null;
			BravaRio.CReqEstablishConnection cReqEstablishConnection = null;
			BravaRio.CAckEstablishConnection cAckEstablishConnection = null;
			BravaRio.CReqTerminateConnection cReqTerminateConnection = null;
			BravaRio.CAckTerminateConnection cAckTerminateConnection = null;
			BravaRio.CReqSFLoggedIn cReqSFLoggedIn = null;
			BravaRio.CAckSFLoggedIn cAckSFLoggedIn = null;
			BravaRio.CReqSFLoggedOut cReqSFLoggedOut = null;
			BravaRio.CAckSFLoggedOut cAckSFLoggedOut = null;
			BravaRio.CReqIncomingCall cReqIncomingCall = null;
			BravaRio.CAckIncomingCall cAckIncomingCall = null;
			BravaRio.CReqFirstIncomingCall cReqFirstIncomingCall = null;
			BravaRio.CAckIncomingCall cAckIncomingCall2 = null;
			BravaRio.CReqInCallAccepted cReqInCallAccepted = null;
			BravaRio.CAckInCallAccepted cAckInCallAccepted = null;
			BravaRio.CReqActiveDeviceChanged cReqActiveDeviceChanged = null;
			BravaRio.CAckActiveDeviceChanged cAckActiveDeviceChanged = null;
			BravaRio.CReqCallEnded cReqCallEnded = null;
			BravaRio.CAckCallEnded cAckCallEnded = null;
			BravaRio.CReqInCallRejected cReqInCallRejected = null;
			BravaRio.CAckInCallRejected cAckInCallRejected = null;
			BravaRio.CReqCallHeld cReqCallHeld = null;
			BravaRio.CAckCallHeld cAckCallHeld = null;
			BravaRio.CReqHeldCallResumed cReqHeldCallResumed = null;
			BravaRio.CAckHeldCallResumed cAckHeldCallResumed = null;
			BravaRio.CReqOutgoingCall cReqOutgoingCall = null;
			BravaRio.CAckOutgoingCall cAckOutgoingCall = null;
			BravaRio.CReqOutCallAccepted cReqOutCallAccepted = null;
			BravaRio.CAckOutCallAccepted cAckOutCallAccepted = null;
			BravaRio.CReqOutCallRejected cReqOutCallRejected = null;
			BravaRio.CAckOutCallRejected cAckOutCallRejected = null;
			BravaRio.CReqStartConfCall cReqStartConfCall = null;
			BravaRio.CAckStartConfCall cAckStartConfCall = null;
			BravaRio.CReqEndConfCall cReqEndConfCall = null;
			BravaRio.CAckEndConfCall cAckEndConfCall = null;
			BravaRio.CReqConfCallOnHold cReqConfCallOnHold = null;
			BravaRio.CAckConfCallOnHold cAckConfCallOnHold = null;
			BravaRio.CReqHeldConfCallResumed cReqHeldConfCallResumed = null;
			BravaRio.CAckHeldConfCallResumed cAckHeldConfCallResumed = null;
			BravaRio.CReqCallFailed cReqCallFailed = null;
			BravaRio.CAckCallFailed cAckCallFailed = null;
			BravaRio.CReqMuteHeadset cReqMuteHeadset = null;
			BravaRio.CAckMuteHeadset cAckMuteHeadset = null;
			BravaRio.CReqUnmuteHeadset cReqUnmuteHeadset = null;
			BravaRio.CAckUnmuteHeadset cAckUnmuteHeadset = null;
			BravaRio.CReqEnableLogging cReqEnableLogging = null;
			BravaRio.CAckEnableLogging cAckEnableLogging = null;
			BravaRio.CReqDisableLogging cReqDisableLogging = null;
			BravaRio.CAckDisableLogging cAckDisableLogging = null;
			array = null;
			byte[] result;
			checked
			{
				if (string.IsNullOrEmpty(f_hStrMessageName))
				{
					result = array;
				}
				else
				{
					bool flag = null == f_hMsgObject;
					if (flag)
					{
						result = array;
					}
					else
					{
						XmlDefines.XMLMessageType xmlmessageType = f_eMessageType;
						switch (xmlmessageType)
						{
						case XmlDefines.XMLMessageType.ECLIENTCONTROL:
						{
							bool flag2 = 0 == f_hStrMessageName.CompareTo("ReqEstablishConnection");
							if (flag2)
							{
								cReqEstablishConnection = (f_hMsgObject.m_hMessageObject as BravaRio.CReqEstablishConnection);
								cAckEstablishConnection = new BravaRio.CAckEstablishConnection();
								cAckEstablishConnection.setRequestID(cReqEstablishConnection.m_hStrRequestId);
								// For an establish request the new softphone ID comes from the
								// caller, since the request does not carry one yet. Later
								// acknowledgements copy the ID from the request.
								cAckEstablishConnection.setSoftphoneID(f_hStrSFID);
								cAckEstablishConnection.setReturnCode((int)f_nReturnCode);
								array = cAckEstablishConnection.getMessageString();
							}
							else
							{
								bool flag3 = 0 == f_hStrMessageName.CompareTo("ReqTerminateConnection");
								if (flag3)
								{
									cReqTerminateConnection = (f_hMsgObject.m_hMessageObject as BravaRio.CReqTerminateConnection);
									cAckTerminateConnection = new BravaRio.CAckTerminateConnection();
									cAckTerminateConnection.setRequestID(cReqTerminateConnection.m_hStrRequestId);
									cAckTerminateConnection.setSoftphoneID(cReqTerminateConnection.m_hStrSoftPhoneId);
									cAckTerminateConnection.setReturnCode((int)f_nReturnCode);
									array = cAckTerminateConnection.getMessageString();
								}
								else
								{
									bool flag4 = 0 == f_hStrMessageName.CompareTo("ReqSFLoggedIn");
									if (flag4)
									{
										cReqSFLoggedIn = (f_hMsgObject.m_hMessageObject as BravaRio.CReqSFLoggedIn);
										cAckSFLoggedIn = new BravaRio.CAckSFLoggedIn();
										cAckSFLoggedIn.setRequestID(cReqSFLoggedIn.m_hStrRequestId);
										cAckSFLoggedIn.setSoftphoneID(cReqSFLoggedIn.m_hStrSoftPhoneId);
										cAckSFLoggedIn.setReturnCode((int)f_nReturnCode);
										array = cAckSFLoggedIn.getMessageString();
									}
									else
									{
										bool flag5 = 0 == f_hStrMessageName.CompareTo("ReqSFLoggedOut");
										if (flag5)
										{
											cReqSFLoggedOut = (f_hMsgObject.m_hMessageObject as BravaRio.CReqSFLoggedOut);
											cAckSFLoggedOut = new BravaRio.CAckSFLoggedOut();
											cAckSFLoggedOut.setRequestID(cReqSFLoggedOut.m_hStrRequestId);
											cAckSFLoggedOut.setSoftphoneID(cReqSFLoggedOut.m_hStrSoftPhoneId);
											cAckSFLoggedOut.setReturnCode((int)f_nReturnCode);
											array = cAckSFLoggedOut.getMessageString();
										}
									}
								}
							}
							break;
						}
						case XmlDefines.XMLMessageType.ECALLEVENTS:
						{
							bool flag6 = 0 == f_hStrMessageName.CompareTo("ReqIncomingCall");
							if (flag6)
							{
								cReqIncomingCall = (f_hMsgObject.m_hMessageObject as BravaRio.CReqIncomingCall);
								cAckIncomingCall = new BravaRio.CAckIncomingCall();
								cAckIncomingCall.setRequestID(cReqIncomingCall.m_hStrRequestId);
								cAckIncomingCall.setSoftphoneID(cReqIncomingCall.getSoftphoneID());
								cAckIncomingCall.setCallID(cReqIncomingCall.m_hStrCallID);
								cAckIncomingCall.setReturnCode((int)f_nReturnCode);
								array = cAckIncomingCall.getMessageString();
							}
							else
							{
								bool flag7 = 0 == f_hStrMessageName.CompareTo("ReqFirstIncomingCall");
								if (flag7)
								{
									cReqFirstIncomingCall = (f_hMsgObject.m_hMessageObject as BravaRio.CReqFirstIncomingCall);
									// The first incoming call is acknowledged with the same
									// acknowledgement class as an ordinary incoming call.
									cAckIncomingCall2 = new BravaRio.CAckIncomingCall();
									cAckIncomingCall2.setRequestID(cReqFirstIncomingCall.m_hStrRequestId);
									cAckIncomingCall2.setSoftphoneID(cReqFirstIncomingCall.getSoftphoneID());
									cAckIncomingCall2.setCallID(cReqFirstIncomingCall.m_hStrCallID);
									cAckIncomingCall2.setReturnCode((int)f_nReturnCode);
									array = cAckIncomingCall2.getMessageString();
								}
								else
								{
									bool flag8 = 0 == f_hStrMessageName.CompareTo("ReqInCallAccepted");
									if (flag8)
									{
										cReqInCallAccepted = (f_hMsgObject.m_hMessageObject as BravaRio.CReqInCallAccepted);
										cAckInCallAccepted = new BravaRio.CAckInCallAccepted();
										cAckInCallAccepted.setRequestID(cReqInCallAccepted.m_hStrRequestId);
										cAckInCallAccepted.setSoftphoneID(cReqInCallAccepted.getSoftphoneID());
										cAckInCallAccepted.setCallID(cReqInCallAccepted.m_hStrCallID);
										cAckInCallAccepted.setReturnCode((int)f_nReturnCode);
										array = cAckInCallAccepted.getMessageString();
									}
									else
									{
										bool flag9 = 0 == f_hStrMessageName.CompareTo("ReqActiveDeviceChanged");
										if (flag9)
										{
											cReqActiveDeviceChanged = (f_hMsgObject.m_hMessageObject as BravaRio.CReqActiveDeviceChanged);
											cAckActiveDeviceChanged = new BravaRio.CAckActiveDeviceChanged();
											cAckActiveDeviceChanged.setRequestID(cReqActiveDeviceChanged.m_hStrRequestId);
											cAckActiveDeviceChanged.setSoftphoneID(cReqActiveDeviceChanged.getSoftphoneID());
											cAckActiveDeviceChanged.setHSPath(cReqActiveDeviceChanged.m_hStrHSPath);
											cAckActiveDeviceChanged.setReturnCode((int)f_nReturnCode);
											// Besides the headset path, the device-change
											// acknowledgement echoes the headset status string
											// back.
											cAckActiveDeviceChanged.setHSStatus(cReqActiveDeviceChanged.m_hStrHSStatus);
											array = cAckActiveDeviceChanged.getMessageString();
										}
										else
										{
											bool flag10 = 0 == f_hStrMessageName.CompareTo("ReqCallEnded");
											if (flag10)
											{
												cReqCallEnded = (f_hMsgObject.m_hMessageObject as BravaRio.CReqCallEnded);
												cAckCallEnded = new BravaRio.CAckCallEnded();
												cAckCallEnded.setRequestID(cReqCallEnded.m_hStrRequestId);
												cAckCallEnded.setSoftphoneID(cReqCallEnded.getSoftphoneID());
												cAckCallEnded.setReturnCode((int)f_nReturnCode);
												cAckCallEnded.setCallID(cReqCallEnded.m_hStrCallID);
												array = cAckCallEnded.getMessageString();
											}
											else
											{
												bool flag11 = 0 == f_hStrMessageName.CompareTo("ReqInCallRejected");
												if (flag11)
												{
													cReqInCallRejected = (f_hMsgObject.m_hMessageObject as BravaRio.CReqInCallRejected);
													cAckInCallRejected = new BravaRio.CAckInCallRejected();
													cAckInCallRejected.setRequestID(cReqInCallRejected.m_hStrRequestId);
													cAckInCallRejected.setSoftphoneID(cReqInCallRejected.getSoftphoneID());
													cAckInCallRejected.setCallID(cReqInCallRejected.m_hStrCallID);
													cAckInCallRejected.setReturnCode((int)f_nReturnCode);
													array = cAckInCallRejected.getMessageString();
												}
												else
												{
													bool flag12 = 0 == f_hStrMessageName.CompareTo("ReqCallHeld");
													if (flag12)
													{
														cReqCallHeld = (f_hMsgObject.m_hMessageObject as BravaRio.CReqCallHeld);
														cAckCallHeld = new BravaRio.CAckCallHeld();
														cAckCallHeld.setRequestID(cReqCallHeld.m_hStrRequestId);
														cAckCallHeld.setSoftphoneID(cReqCallHeld.getSoftphoneID());
														cAckCallHeld.setCallID(cReqCallHeld.m_hStrCallID);
														cAckCallHeld.setReturnCode((int)f_nReturnCode);
														array = cAckCallHeld.getMessageString();
													}
													else
													{
														bool flag13 = 0 == f_hStrMessageName.CompareTo("ReqHeldCallResumed");
														if (flag13)
														{
															cReqHeldCallResumed = (f_hMsgObject.m_hMessageObject as BravaRio.CReqHeldCallResumed);
															cAckHeldCallResumed = new BravaRio.CAckHeldCallResumed();
															cAckHeldCallResumed.setRequestID(cReqHeldCallResumed.m_hStrRequestId);
															cAckHeldCallResumed.setSoftphoneID(cReqHeldCallResumed.getSoftphoneID());
															cAckHeldCallResumed.setCallID(cReqHeldCallResumed.m_hStrCallID);
															cAckHeldCallResumed.setReturnCode((int)f_nReturnCode);
															array = cAckHeldCallResumed.getMessageString();
														}
														else
														{
															bool flag14 = 0 == f_hStrMessageName.CompareTo("ReqOutgoingCall");
															if (flag14)
															{
																cReqOutgoingCall = (f_hMsgObject.m_hMessageObject as BravaRio.CReqOutgoingCall);
																cAckOutgoingCall = new BravaRio.CAckOutgoingCall();
																cAckOutgoingCall.setRequestID(cReqOutgoingCall.m_hStrRequestId);
																cAckOutgoingCall.setSoftphoneID(cReqOutgoingCall.getSoftphoneID());
																cAckOutgoingCall.setCallID(cReqOutgoingCall.m_hStrCallID);
																cAckOutgoingCall.setReturnCode((int)f_nReturnCode);
																array = cAckOutgoingCall.getMessageString();
															}
															else
															{
																bool flag15 = 0 == f_hStrMessageName.CompareTo("ReqOutCallAccepted");
																if (flag15)
																{
																	cReqOutCallAccepted = (f_hMsgObject.m_hMessageObject as BravaRio.CReqOutCallAccepted);
																	cAckOutCallAccepted = new BravaRio.CAckOutCallAccepted();
																	cAckOutCallAccepted.setRequestID(cReqOutCallAccepted.m_hStrRequestId);
																	cAckOutCallAccepted.setSoftphoneID(cReqOutCallAccepted.getSoftphoneID());
																	cAckOutCallAccepted.setCallID(cReqOutCallAccepted.m_hStrCallID);
																	cAckOutCallAccepted.setReturnCode((int)f_nReturnCode);
																	array = cAckOutCallAccepted.getMessageString();
																}
																else
																{
																	bool flag16 = 0 == f_hStrMessageName.CompareTo("ReqOutCallRejected");
																	if (flag16)
																	{
																		cReqOutCallRejected = (f_hMsgObject.m_hMessageObject as BravaRio.CReqOutCallRejected);
																		cAckOutCallRejected = new BravaRio.CAckOutCallRejected();
																		cAckOutCallRejected.setRequestID(cReqOutCallRejected.m_hStrRequestId);
																		cAckOutCallRejected.setSoftphoneID(cReqOutCallRejected.getSoftphoneID());
																		cAckOutCallRejected.setCallID(cReqOutCallRejected.m_hStrCallID);
																		cAckOutCallRejected.setReturnCode((int)f_nReturnCode);
																		array = cAckOutCallRejected.getMessageString();
																	}
																	else
																	{
																		bool flag17 = 0 == f_hStrMessageName.CompareTo("ReqStartConfCall");
																		if (flag17)
																		{
																			cReqStartConfCall = (f_hMsgObject.m_hMessageObject as BravaRio.CReqStartConfCall);
																			cAckStartConfCall = new BravaRio.CAckStartConfCall();
																			cAckStartConfCall.setRequestID(cReqStartConfCall.m_hStrRequestId);
																			cAckStartConfCall.setSoftphoneID(cReqStartConfCall.getSoftphoneID());
																			cAckStartConfCall.setConfID(cReqStartConfCall.m_hStrConfID);
																			cAckStartConfCall.setReturnCode((int)f_nReturnCode);
																			array = cAckStartConfCall.getMessageString();
																		}
																		else
																		{
																			bool flag18 = 0 == f_hStrMessageName.CompareTo("ReqEndConfCall");
																			if (flag18)
																			{
																				cReqEndConfCall = (f_hMsgObject.m_hMessageObject as BravaRio.CReqEndConfCall);
																				cAckEndConfCall = new BravaRio.CAckEndConfCall();
																				cAckEndConfCall.setRequestID(cReqEndConfCall.m_hStrRequestId);
																				cAckEndConfCall.setSoftphoneID(cReqEndConfCall.getSoftphoneID());
																				cAckEndConfCall.setConfID(cReqEndConfCall.m_hStrConfID);
																				cAckEndConfCall.setReturnCode((int)f_nReturnCode);
																				array = cAckEndConfCall.getMessageString();
																			}
																			else
																			{
																				bool flag19 = 0 == f_hStrMessageName.CompareTo("ReqConfCallOnHold");
																				if (flag19)
																				{
																					cReqConfCallOnHold = (f_hMsgObject.m_hMessageObject as BravaRio.CReqConfCallOnHold);
																					cAckConfCallOnHold = new BravaRio.CAckConfCallOnHold();
																					cAckConfCallOnHold.setRequestID(cReqConfCallOnHold.m_hStrRequestId);
																					cAckConfCallOnHold.setSoftphoneID(cReqConfCallOnHold.getSoftphoneID());
																					cAckConfCallOnHold.setConfID(cReqConfCallOnHold.m_hStrConfID);
																					cAckConfCallOnHold.setReturnCode((int)f_nReturnCode);
																					array = cAckConfCallOnHold.getMessageString();
																				}
																				else
																				{
																					bool flag20 = 0 == f_hStrMessageName.CompareTo("ReqHeldConfCallResumed");
																					if (flag20)
																					{
																						cReqHeldConfCallResumed = (f_hMsgObject.m_hMessageObject as BravaRio.CReqHeldConfCallResumed);
																						cAckHeldConfCallResumed = new BravaRio.CAckHeldConfCallResumed();
																						cAckHeldConfCallResumed.setRequestID(cReqHeldConfCallResumed.m_hStrRequestId);
																						cAckHeldConfCallResumed.setSoftphoneID(cReqHeldConfCallResumed.getSoftphoneID());
																						cAckHeldConfCallResumed.setConfID(cReqHeldConfCallResumed.m_hStrConfID);
																						cAckHeldConfCallResumed.setReturnCode((int)f_nReturnCode);
																						array = cAckHeldConfCallResumed.getMessageString();
																					}
																					else
																					{
																						bool flag21 = 0 == f_hStrMessageName.CompareTo("ReqCallFailed");
																						if (flag21)
																						{
																							cReqCallFailed = (f_hMsgObject.m_hMessageObject as BravaRio.CReqCallFailed);
																							cAckCallFailed = new BravaRio.CAckCallFailed();
																							cAckCallFailed.setRequestID(cReqCallFailed.m_hStrRequestId);
																							cAckCallFailed.setSoftphoneID(cReqCallFailed.getSoftphoneID());
																							cAckCallFailed.setCallID(cReqCallFailed.m_hStrCallID);
																							// A call-failed acknowledgement carries both the
																							// call ID and the conference ID, because a failure
																							// can belong to either kind of call.
																							cAckCallFailed.setConfID(cReqCallFailed.m_hStrConfID);
																							cAckCallFailed.setReturnCode((int)f_nReturnCode);
																							array = cAckCallFailed.getMessageString();
																						}
																					}
																				}
																			}
																		}
																	}
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
							break;
						}
						case XmlDefines.XMLMessageType.EHEADSETCONTROL:
						{
							bool flag22 = 0 == f_hStrMessageName.CompareTo("ReqMuteHeadset");
							if (flag22)
							{
								cReqMuteHeadset = (f_hMsgObject.m_hMessageObject as BravaRio.CReqMuteHeadset);
								cAckMuteHeadset = new BravaRio.CAckMuteHeadset();
								cAckMuteHeadset.setRequestID(cReqMuteHeadset.m_hStrRequestId);
								cAckMuteHeadset.setSoftphoneID(cReqMuteHeadset.getSoftphoneID());
								cAckMuteHeadset.setReturnCode((int)f_nReturnCode);
								array = cAckMuteHeadset.getMessageString();
							}
							else
							{
								bool flag23 = 0 == f_hStrMessageName.CompareTo("ReqUnmuteHeadset");
								if (flag23)
								{
									cReqUnmuteHeadset = (f_hMsgObject.m_hMessageObject as BravaRio.CReqUnmuteHeadset);
									cAckUnmuteHeadset = new BravaRio.CAckUnmuteHeadset();
									cAckUnmuteHeadset.setRequestID(cReqUnmuteHeadset.m_hStrRequestId);
									cAckUnmuteHeadset.setSoftphoneID(cReqUnmuteHeadset.getSoftphoneID());
									cAckUnmuteHeadset.setReturnCode((int)f_nReturnCode);
									array = cAckUnmuteHeadset.getMessageString();
								}
							}
							break;
						}
						case XmlDefines.XMLMessageType.ELOGEVENTS:
						{
							bool flag24 = 0 == f_hStrMessageName.CompareTo("ReqEnableLogging");
							if (flag24)
							{
								cReqEnableLogging = (f_hMsgObject.m_hMessageObject as BravaRio.CReqEnableLogging);
								cAckEnableLogging = new BravaRio.CAckEnableLogging();
								cAckEnableLogging.setRequestID(cReqEnableLogging.m_hStrRequestId);
								cAckEnableLogging.setSoftphoneID(cReqEnableLogging.getSoftphoneID());
								cAckEnableLogging.setReturnCode((int)f_nReturnCode);
								array = cAckEnableLogging.getMessageString();
							}
							else
							{
								bool flag25 = 0 == f_hStrMessageName.CompareTo("ReqDisableLogging");
								if (flag25)
								{
									cReqDisableLogging = (f_hMsgObject.m_hMessageObject as BravaRio.CReqDisableLogging);
									cAckDisableLogging = new BravaRio.CAckDisableLogging();
									cAckDisableLogging.setRequestID(cReqDisableLogging.m_hStrRequestId);
									cAckDisableLogging.setSoftphoneID(cReqDisableLogging.getSoftphoneID());
									cAckDisableLogging.setReturnCode((int)f_nReturnCode);
									array = cAckDisableLogging.getMessageString();
								}
							}
							break;
						}
						}
						result = array;
					}
				}
				return result;
			}
		}

		/// <summary>
		/// Returns the list held by the data manager itself, not a copy of it.
		/// </summary>
		public static List<string> getListOfSupportedVID()
		{
			TalsaZa.CSDKDataManager csdkdataManager = null;
			List<string> result = null;
			csdkdataManager = TalsaZa.CSDKDataManager.getInstance();
			csdkdataManager.read();
			result = csdkdataManager.m_hAppPDSData.m_hlstStrVIDSupportedHS;
			return result;
		}

		/// <summary>
		/// Returns the data manager's own list, as getListOfSupportedVID does.
		/// </summary>
		public static List<string> getAMSupportedHS()
		{
			TalsaZa.CSDKDataManager csdkdataManager = null;
			List<string> result = null;
			csdkdataManager = TalsaZa.CSDKDataManager.getInstance();
			csdkdataManager.read();
			result = csdkdataManager.m_hAppPDSData.m_hlstAMSupportedHS;
			return result;
		}

		public static string getVSFInfoFileName()
		{
			string text = null;
			// getHSUInstallLocn already ends in a backslash, so this path contains a doubled
			// separator, which Windows path handling accepts.
			text = string.Format("{0}\\{1}", CSDKCoreAuxFuncns.getHSUInstallLocn(), IxbeDor.CSDKStringDefines.VSF_INFO_FILENAME);
			string result = text;
			return result;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool sendCallEventForDevChange(string f_hStrCallEvent, string f_hStrSFID, string f_hStrCallID, [MarshalAs(UnmanagedType.U1)] bool f_boIsConfCall, string f_hStrConfID, List<CVSFInfo> f_hlstRegisteredSF, ref string f_hStrMessage, CHeadsetInfo f_hHeadset)
		{
			BravaRio.CEvtInCallAcceptedOnOffhook cEvtInCallAcceptedOnOffhook = null;
			BravaRio.CEvtCallOnHold cEvtCallOnHold = null;
			BravaRio.CEvtHeldCallResumed cEvtHeldCallResumed = null;
			Socket socket = null;
			byte[] array = null;
			bool result;
			checked
			{
				cEvtInCallAcceptedOnOffhook = null;
				cEvtCallOnHold = null;
				cEvtHeldCallResumed = null;
				socket = null;
				array = null;
				bool flag = string.IsNullOrEmpty(f_hStrCallEvent) || string.IsNullOrEmpty(f_hStrSFID);
				if (flag)
				{
					result = false;
				}
				else
				{
					bool flag2 = string.IsNullOrEmpty(f_hStrCallID) && string.IsNullOrEmpty(f_hStrConfID);
					if (flag2)
					{
						result = false;
					}
					else
					{
						bool flag3 = null == f_hlstRegisteredSF;
						if (flag3)
						{
							result = false;
						}
						else
						{
							CVSFInfo softphoneFromID = CSDKCoreAuxFuncns.getSoftphoneFromID(f_hStrSFID, f_hlstRegisteredSF);
							if (null == softphoneFromID)
							{
								return false;
							}
							lock (softphoneFromID.getClientSocket())
							{
								try
								{
									bool flag4 = 0 == f_hStrCallEvent.CompareTo("EvtInCallAcceptedOnOffhook");
									if (flag4)
									{
										cEvtInCallAcceptedOnOffhook = new BravaRio.CEvtInCallAcceptedOnOffhook();
										cEvtInCallAcceptedOnOffhook.setSoftphoneID(f_hStrSFID);
										cEvtInCallAcceptedOnOffhook.setCallID(f_hStrCallID);
										cEvtInCallAcceptedOnOffhook.setHeadsetPath(f_hHeadset.m_hStrUSBHSPath);
										array = cEvtInCallAcceptedOnOffhook.getMessageString();
									}
									else
									{
										bool flag5 = 0 == f_hStrCallEvent.CompareTo("EvtCallOnHold");
										if (flag5)
										{
											cEvtCallOnHold = new BravaRio.CEvtCallOnHold();
											cEvtCallOnHold.setSoftphoneID(f_hStrSFID);
											cEvtCallOnHold.setCallID(f_hStrCallID);
											array = cEvtCallOnHold.getMessageString();
										}
										else
										{
											bool flag6 = 0 == f_hStrCallEvent.CompareTo("EvtHeldCallResumed");
											if (flag6)
											{
												cEvtHeldCallResumed = new BravaRio.CEvtHeldCallResumed();
												cEvtHeldCallResumed.setSoftphoneID(f_hStrSFID);
												cEvtHeldCallResumed.setCallID(f_hStrCallID);
												array = cEvtHeldCallResumed.getMessageString();
												// Same 201 ms pause as in sendCallEvent before the
												// resume event is sent.
												Module1.Sleep(201U);
											}
										}
									}
									socket = softphoneFromID.getClientSocket();
									bool flag7 = null != socket && socket.Connected && null != array;
									if (flag7)
									{
										socket.Send(array);
										result = true;
									}
									else
									{
										result = false;
									}
								}
								catch (Exception)
								{
									result = false;
								}
							}
						}
					}
				}
				return result;
			}
		}

		/// <summary>
		/// Reads all settings in a single read() call. The two lists are returned by reference to
		/// the data manager's own instances.
		/// </summary>
		public static void getAllDataFromPDSFile(ref int f_hPortNumber, ref bool f_boLogSetting, ref List<string> f_hlstVIDSupportedHS, ref List<string> f_hlstAMSupportedHS)
		{
			TalsaZa.CSDKDataManager csdkdataManager = null;
			csdkdataManager = TalsaZa.CSDKDataManager.getInstance();
			csdkdataManager.read();
			checked
			{
				f_hPortNumber = csdkdataManager.m_hAppPDSData.m_nXMLMsgListenerPort;
				f_boLogSetting = csdkdataManager.m_hAppPDSData.m_boLogEntriesToFile;
				f_hlstVIDSupportedHS = csdkdataManager.m_hAppPDSData.m_hlstStrVIDSupportedHS;
				f_hlstAMSupportedHS = csdkdataManager.m_hAppPDSData.m_hlstAMSupportedHS;
			}
		}

		/// <summary>
		/// Index of the first call matching both softphone ID and call ID, or -1. Null or empty
		/// inputs give -1 without searching.
		/// </summary>
		private static int getCallObjectIndex(string f_hStrSFID, string f_hStrCallID, List<CVSFCall> f_hlstCallObj)
		{
			checked
			{
				CVSFCall cvsfcall = null;
				int result = -1;
				if (null == f_hlstCallObj)
				{
					result = -1;
				}
				else if (string.IsNullOrEmpty(f_hStrSFID) || string.IsNullOrEmpty(f_hStrCallID))
				{
					result = -1;
				}
				else
				{
					int num = f_hlstCallObj.Count - 1;
					int num2 = 0;
					while (num2 <= num)
					{
						cvsfcall = f_hlstCallObj[num2];
						bool flag = 0 != f_hStrSFID.CompareTo(cvsfcall.getSoftphoneID());
						if (!flag)
						{
							bool flag2 = 0 != f_hStrCallID.CompareTo(cvsfcall.getCallID());
							if (!flag2)
							{
								result = num2;
								break;
							}
						}
						num2++;
					}
				}
				return result;
			}
		}

		/// <summary>
		/// Like getCallObjectIndex, but only conference calls are considered, and they are matched
		/// on conference ID.
		/// </summary>
		private static int getConfCallObjectIndex(string f_hStrSFID, string f_hStrConfCallID, List<CVSFCall> f_hlstCallObj)
		{
			checked
			{
				CVSFCall cvsfcall = null;
				int result = -1;
				if (null == f_hlstCallObj)
				{
					result = -1;
				}
				else if (string.IsNullOrEmpty(f_hStrSFID) || string.IsNullOrEmpty(f_hStrConfCallID))
				{
					result = -1;
				}
				else
				{
					int num = f_hlstCallObj.Count - 1;
					int num2 = 0;
					while (num2 <= num)
					{
						cvsfcall = f_hlstCallObj[num2];
						bool flag = !cvsfcall.isConferenceCall();
						if (!flag)
						{
							bool flag2 = 0 != f_hStrSFID.CompareTo(cvsfcall.getSoftphoneID());
							if (!flag2)
							{
								bool flag3 = 0 != f_hStrConfCallID.CompareTo(cvsfcall.getConfCallID());
								if (!flag3)
								{
									result = num2;
									break;
								}
							}
						}
						num2++;
					}
				}
				return result;
			}
		}

		/// <summary>
		/// Returns the index of the first call whose state equals the one given, or -1 when none
		/// does or the list is empty. Callers use -1 as "not found" and only index the list when
		/// the result is zero or more.
		/// </summary>
		private static int get1stCallOfThisState(List<CVSFCall> f_hlstCallObj, IxbeDor.CallState f_eCallState)
		{
			checked
			{
				int num = f_hlstCallObj.Count - 1;
				CVSFCall cvsfcall = null;
				int result = -1;
				int num2 = 0;
				while (num2 <= num)
				{
					cvsfcall = f_hlstCallObj[num2];
					bool flag = cvsfcall.getCallState() == f_eCallState;
					if (flag)
					{
						result = num2;
						break;
					}
					num2++;
				}
				return result;
			}
		}

		private static string getCurrentHSUVersion()
		{
			string text = null;
			string result = null;
			text = null;
			// "1.0" is overwritten, because getValueFromRegistry first sets its output to empty.
			// What comes back is the registry value, an empty string when the key is missing, or
			// an exception message when the read fails.
			result = "1.0";
			text = string.Format("{0}{1}", IxbeDor.CSDKStringDefines.PELTEZA_REGISTRY_KEY_PATH, IxbeDor.CSDKStringDefines.HSU_CONFIGS_REGISTRY_KEY_PATH);
			CSDKCoreAuxFuncns.getValueFromRegistry(text, IxbeDor.CSDKStringDefines.HSU_REGISTRY_KEY_CURRENT_VERSION, ref result);
			return result;
		}

		private static string getSupportedHSUVersion()
		{
			string text = null;
			string text2 = null;
			string result = null;
			text = null;
			text2 = null;
			result = "1.0";
			text = string.Empty;
			text2 = string.Empty;
			text2 = Application.ExecutablePath;
			// When the executable path contains the VXME folder name, the minimum supported
			// version is read from the registry key used for that package instead of the SDK
			// configuration key.
			bool flag = text2.Contains(IxbeDor.CSDKStringDefines.SDK_FOR_VXME_FOLDER_NAME);
			if (flag)
			{
				text = string.Format("{0}{1}", IxbeDor.CSDKStringDefines.REGISTRY_KEY_CISCO_UNI_COMM, IxbeDor.CSDKStringDefines.REGISTRY_KEY_PELTEZA_PLI_FOR_VXME);
			}
			else
			{
				text = string.Format("{0}{1}", IxbeDor.CSDKStringDefines.PELTEZA_REGISTRY_KEY_PATH, IxbeDor.CSDKStringDefines.SFSDK_CONFIGS_REGISTRY_KEY_PATH);
			}
			CSDKCoreAuxFuncns.getValueFromRegistry(text, IxbeDor.CSDKStringDefines.SFSDK_REGISTRY_KEY_MIN_HSU_VERSION_SUPPORTED, ref result);
			return result;
		}

		/// <summary>
		/// Reads a string value under HKEY_LOCAL_MACHINE. The output is always reset to empty
		/// first. It returns false when the key is missing or the read throws, and in the second
		/// case the output holds the exception message instead of a value. A missing value with an
		/// existing key gives a null output and a true result. A non-string value throws on the
		/// cast and takes the exception path.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private static bool getValueFromRegistry(string f_hStrRegKeyPath, string f_hStrRegKey, ref string f_hStrValue)
		{
			RegistryKey registryKey = null;
			RegistryKey registryKey2 = null;
			f_hStrValue = string.Empty;
			bool result = true;
			registryKey = null;
			registryKey2 = null;
			string key = null;
			object value = null;
			Exception ex = null;
			try
			{
				key = "";
				registryKey = Registry.LocalMachine;
				registryKey2 = registryKey.OpenSubKey(f_hStrRegKeyPath);
				bool flag = null != registryKey2;
				if (flag)
				{
					value = registryKey2.GetValue(f_hStrRegKey);
					key = (string)value;
					f_hStrValue = key;
				}
				else
				{
					result = false;
				}
			}
			catch (Exception ex2)
			{
				ex = ex2;
				f_hStrValue = ex.Message;
				result = false;
			}
			finally
			{
				// Both keys are closed in finally, so they are released on the exception path as
				// well.
				if (null != registryKey2)
				{
					registryKey2.Close();
				}
				if (null != registryKey)
				{
					registryKey.Close();
				}
			}
			return result;
		}

		/// <summary>
		/// Compares two dotted version strings. An empty string sorts below any non-empty one, and
		/// two empty strings are equal. Otherwise System.Version decides, for example "2.1"
		/// compared with "2.10" gives a negative result, because the minor parts are compared as
		/// the numbers 1 and 10, not as text. A string System.Version cannot parse throws.
		/// </summary>
		private static int compareVersions(string f_hStrVersion1, string f_hStrVersion2)
		{
			Version version = null;
			Version other = null;
			checked
			{
				version = null;
				other = null;
				int result;
				if (string.IsNullOrEmpty(f_hStrVersion1) && string.IsNullOrEmpty(f_hStrVersion2))
				{
					result = 0;
				}
				else if (string.IsNullOrEmpty(f_hStrVersion1) && !string.IsNullOrEmpty(f_hStrVersion2))
				{
					result = -1;
				}
				else if (!string.IsNullOrEmpty(f_hStrVersion1) && string.IsNullOrEmpty(f_hStrVersion2))
				{
					result = 1;
				}
				else
				{
					version = new Version(f_hStrVersion1);
					other = new Version(f_hStrVersion2);
					int num = version.CompareTo(other);
					result = num;
				}
				return result;
			}
		}

		/// <summary>
		/// Returns the per-user install folder with a trailing backslash and creates it if it does
		/// not exist. Callers can therefore write into it without checking.
		/// </summary>
		private static string getHSUInstallLocn()
		{
			string text = null;
			string text2 = null;
			text = string.Empty;
			text = string.Format("{0}\\{1}\\{2}\\", Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), TortaDex.CPeltezaStrings.ORGANIZATION_FOLDER_NAME, IxbeDor.CSDKStringDefines.SDK_CORE_INSTALL_FOLDER_NAME);
			bool flag = !Directory.Exists(text);
			checked
			{
				if (flag)
				{
					Directory.CreateDirectory(text);
				}
				text2 = text;
				return text2;
			}
		}

		/// <summary>
		/// Returns the first SF node whose ID attribute equals the decimal text of f_nNewSFID, or
		/// null. Nodes with no attributes, or without the ID attribute, are skipped. The comparison
		/// is exact string equality, so "07" does not match 7.
		/// </summary>
		private static XmlNode isSFInfoAdded(XmlDocument f_hXmlDocument, int f_nNewSFID)
		{
			string name = IxbeDor.CSDKPDSStrings.VSFINFO_SF_NODE;
			XmlNodeList elementsByTagName = f_hXmlDocument.GetElementsByTagName(name);
			XmlNode xmlNode = null;
			string name2 = null;
			XmlAttributeCollection xmlAttributeCollection = null;
			XmlAttribute xmlAttribute = null;
			XmlNode result = null;
			xmlNode = null;
			name2 = null;
			xmlAttributeCollection = null;
			xmlAttribute = null;
			result = null;
			checked
			{
				XmlNode result2;
				if (null != elementsByTagName)
				{
					IEnumerator enumerator = elementsByTagName.GetEnumerator();
					try
					{
						while (enumerator.MoveNext())
						{
							xmlNode = (XmlNode)enumerator.Current;
							name2 = IxbeDor.CSDKPDSStrings.VSFINFO_SFID_ATTRIBUTE;
							xmlAttributeCollection = xmlNode.Attributes;
							bool flag = xmlAttributeCollection.Count > 0;
							if (flag)
							{
								xmlAttribute = xmlNode.Attributes[name2];
								bool flag2 = null == xmlAttribute;
								if (flag2)
								{
									continue;
								}
								int num = f_nNewSFID;
								bool flag3 = xmlAttribute.Value == num.ToString();
								if (flag3)
								{
									result = xmlNode;
									break;
								}
							}
						}
					}
					finally
					{
						// A foreach-style cleanup: the XmlNodeList enumerator is disposed when it
						// implements IDisposable.
						IDisposable disposable = enumerator as IDisposable;
						if (disposable != null)
						{
							disposable.Dispose();
						}
					}
				}
				result2 = result;
				return result2;
			}
		}

		private static void sendAcknowledge(Socket f_hSocket, string f_hStrMessageType, XmlDefines.XMLMessageType f_eMessageType, CParsedMessageBundle f_hMsgObject, string f_hStrSFID, IxbeDor.ReturnCode f_nReturnCode, ref string f_hStrMessage)
		{
		}

		/// <summary>
		/// Creates or overwrites the softphone info file with an XML declaration and a single empty
		/// root element, written as UTF-8 with 4-space indentation.
		/// </summary>
		private static void createDefaultVSFInfoFile()
		{
			XmlTextWriter xmlTextWriter = null;
			string text = null;
			xmlTextWriter = null;
			text = CSDKCoreAuxFuncns.getVSFInfoFileName();
			xmlTextWriter = new XmlTextWriter(text, Encoding.UTF8);
			xmlTextWriter.WriteStartDocument();
			xmlTextWriter.Formatting = Formatting.Indented;
			checked
			{
				xmlTextWriter.Indentation = 4;
				xmlTextWriter.WriteStartElement(IxbeDor.CSDKPDSStrings.VSFINFO_ELEMENT_TAG);
				xmlTextWriter.WriteEndElement();
				xmlTextWriter.Close();
			}
		}
	}
}

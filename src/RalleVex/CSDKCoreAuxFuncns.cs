/*
 * Keeps the in-memory table of registered softphone clients (CVSFInfo) and the list of calls
 * (CVSFCall), and turns requests and state changes into serialized protocol messages. Lookup
 * helpers scan their list from the front and return the first match, or an empty string, null or
 * -1 when nothing matches. Most builders only return the message bytes and leave sending to the
 * caller. sendCallEvent and sendCallEventForDevChange build the message and also send it, holding
 * a lock on the softphone's client socket while they do. Settings come from the
 * TalsaZa.CSDKDataManager singleton, which is re-read on every call, and the version check reads
 * values under HKEY_LOCAL_MACHINE.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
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
		/// Returns null when the socket is null. Otherwise it serializes a new socket-connected
		/// event and returns the bytes without sending them. No field of the event is set from the
		/// socket or from the ref string.
		/// </summary>
		public static byte[] sendConnectedMessage(Socket f_hClientSocket, ref string f_hStrMessage)
		{
			byte[] result;
			if (null == f_hClientSocket)
			{
				result = null;
			}
			else
			{
				BravaRio.CEvtSocketConnected cEvtSocketConnected = new BravaRio.CEvtSocketConnected();
				result = cEvtSocketConnected.getMessageString();
			}
			return result;
		}

		/// <summary>
		/// Looks up a softphone's ID by its vendor name and returns the ID of the first entry whose
		/// name compares equal (culture-aware CompareTo). Returns an empty string when no entry
		/// matches or the list is empty. isSoftphoneAlreadyRegistered depends on that empty result.
		/// </summary>
		public static string getSoftphoneID(string f_hStrVendorSFName, List<CVSFInfo> f_hlstRegisteredSF)
		{
			CVSFInfo cvsfinfo = null;
			string result = string.Empty;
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
		/// Finds the ID of the softphone bound to a given client socket, using the socket set
		/// through setAsClientSocket when the softphone was added.
		/// </summary>
		public static string getSoftphoneID(Socket f_hClientSocket, List<CVSFInfo> f_hlstRegisteredSF)
		{
			CVSFInfo cvsfinfo = null;
			Socket socket = null;
			string result = string.Empty;
			checked
			{
				// A null socket, a null list or an empty list all give an empty string, so callers
				// must treat the empty result as "not found".
				if (null == f_hClientSocket || null == f_hlstRegisteredSF)
				{
					return result;
				}
				else if (f_hlstRegisteredSF.Count <= 0)
				{
					return result;
				}
				else
				{
					List<CVSFInfo>.Enumerator enumerator = f_hlstRegisteredSF.GetEnumerator();
					while (enumerator.MoveNext())
					{
						cvsfinfo = enumerator.Current;
						socket = cvsfinfo.getClientSocket();
						// Socket does not override Equals, so this matches only the same Socket
						// object that was stored for the entry, not another socket to the same
						// endpoint.
						if (socket.Equals(f_hClientSocket))
						{
							result = cvsfinfo.getSoftphoneID();
							break;
						}
					}
				}
				return result;
			}
		}

		/// <summary>
		/// Returns the first entry whose ID equals the given one by ordinal ==, or null when none
		/// matches. The send helpers below use this lookup to find the socket and the mute support
		/// of the target softphone.
		/// </summary>
		public static CVSFInfo getSoftphoneFromID(string f_hStrSFID, List<CVSFInfo> f_hlstRegisteredSF)
		{
			CVSFInfo cvsfinfo = null;
			CVSFInfo result = null;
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
			}
			return result;
		}

		/// <summary>
		/// Returns the list position of the first entry whose ID matches, or -1. For example, with
		/// IDs ["1","2","3"] and "3", index 2 matches and 2 is returned. removeSoftphoneFromList
		/// uses the result directly with RemoveAt.
		/// </summary>
		public static int getSoftphoneIndexFromID(string f_hStrSFID, List<CVSFInfo> f_hlstRegisteredSF)
		{
			checked
			{
				// For an empty list nLastIndex is -1, so the loop body never runs and -1 is
				// returned.
				int nLastIndex = f_hlstRegisteredSF.Count - 1;
				CVSFInfo cvsfinfo = null;
				int result = -1;
				int nIndex = 0;
				while (nIndex <= nLastIndex)
				{
					cvsfinfo = f_hlstRegisteredSF[nIndex];
					if (0 == string.Compare(cvsfinfo.getSoftphoneID(), f_hStrSFID))
					{
						result = nIndex;
						break;
					}
					nIndex++;
				}
				return result;
			}
		}

		/// <summary>
		/// Returns the ID of the first softphone whose isHSUConnected() is false. Returns an empty
		/// string when every entry reports connected or the list is empty.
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
		/// Maps an ID to its softphone name through the same ordinal match as getSoftphoneFromID.
		/// Returns an empty string when the ID is unknown.
		/// </summary>
		public static string getSoftphoneNameFromID(string f_hStrSFID, List<CVSFInfo> f_hlstRegisteredSF)
		{
			CVSFInfo cvsfinfo = null;
			string result = string.Empty;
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
			}
			return result;
		}

		/// <summary>
		/// True as soon as one entry's ID compares equal to the given ID; false for an empty list
		/// or no match.
		/// </summary>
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
						if (0 == f_hStrSFID.CompareTo(cvsfinfo.getSoftphoneID()))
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
		/// A softphone counts as registered when the lookup by name yields a non-empty ID. An entry
		/// stored with an empty ID is therefore treated as not registered.
		/// </summary>
		public static bool isSoftphoneAlreadyRegistered(string f_hStrSFName, List<CVSFInfo> f_hlstRegisteredSF)
		{
			string hStrSFID = CSDKCoreAuxFuncns.getSoftphoneID(f_hStrSFName, f_hlstRegisteredSF);
			bool result;
			if (string.IsNullOrEmpty(hStrSFID))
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
		/// Registers a softphone from a parsed establish-connection request. It builds a CVSFInfo
		/// with the capability flags from the request, binds it to the requesting socket, appends
		/// it to the list and records it in the persisted info file under f_nNewSFID. It returns
		/// false, and changes neither the list nor the file, when a softphone with the same vendor
		/// name is already present.
		/// </summary>
		public static bool addSoftphoneToList(CParsedMessageBundle f_hMsgBundle, ref IxbeDor.ReturnCode f_nReturnCode, int f_nNewSFID, List<CVSFInfo> f_hlstRegisteredSF, IVSFEventListener f_hEvtListener)
		{
			BravaRio.CReqEstablishConnection cReqEstablishConnection = null;
			string hStrIconPath;
			CVSFInfo cvsfinfo;
			bool result;
			checked
			{
				hStrIconPath = null;
				cvsfinfo = null;
				// The return code is set to SUCCESS on every path, including the duplicate-name
				// case. A duplicate is reported only through the false return value.
				f_nReturnCode = IxbeDor.ReturnCode.SUCCESS;
				// The bundle's message object must be a CReqEstablishConnection. With any other
				// type the as-cast yields null, and the next line dereferences it.
				cReqEstablishConnection = (f_hMsgBundle.m_hMessageObject as BravaRio.CReqEstablishConnection);
				if (CSDKCoreAuxFuncns.isSoftphoneAlreadyRegistered(cReqEstablishConnection.m_hStrVendorSFName, f_hlstRegisteredSF))
				{
					result = false;
				}
				else
				{
					cvsfinfo = new CVSFInfo(f_hEvtListener, f_nNewSFID, cReqEstablishConnection.isMuteSupported(), cReqEstablishConnection.isRedialSupported(), cReqEstablishConnection.isOffHookSupported(), cReqEstablishConnection.isHoldSupported());
					// This socket binding is what getSoftphoneID(Socket, ...) matches against and
					// what the send helpers lock and write to.
					cvsfinfo.setAsClientSocket(f_hMsgBundle.m_hClientSocket);
					hStrIconPath = string.Empty;
					// The stored entry uses the default icon when the request gives none. The file
					// still gets the path exactly as the request sent it, which can be empty.
					if (!string.IsNullOrEmpty(cReqEstablishConnection.m_hStrSFIconImagePath))
					{
						hStrIconPath = cReqEstablishConnection.m_hStrSFIconImagePath;
					}
					else
					{
						hStrIconPath = CCommonUtilities.getDefaultIconPath();
					}
					cvsfinfo.setSoftphoneDetails(cReqEstablishConnection.m_hStrVendorSFName, hStrIconPath);
					// The entry goes into the in-memory list before it is written to the file, so
					// the list already holds it when storeVSFInfoInFile runs.
					f_hlstRegisteredSF.Add(cvsfinfo);
					CSDKCoreAuxFuncns.storeVSFInfoInFile(f_nNewSFID, cReqEstablishConnection.m_hStrVendorSFName, cReqEstablishConnection.m_hStrSFIconImagePath);
					result = true;
				}
				return result;
			}
		}

		/// <summary>
		/// Removes the softphone with the given ID from the list and from the persisted file.
		/// Returns false, touching neither, when the ID is not in the list.
		/// </summary>
		public static bool removeSoftphoneFromList(string f_hStrSoftPhoneId, List<CVSFInfo> f_hlstRegisteredSF)
		{
			checked
			{
				int nIndex = CSDKCoreAuxFuncns.getSoftphoneIndexFromID(f_hStrSoftPhoneId, f_hlstRegisteredSF);
				bool result;
				if (nIndex < 0)
				{
					result = false;
				}
				else
				{
					f_hlstRegisteredSF.RemoveAt(nIndex);
					// The file entry is keyed by an int, so the ID text is converted here. IDs are
					// expected to be decimal integer text, matching the int IDs that
					// addSoftphoneToList writes.
					CSDKCoreAuxFuncns.removeVSFInfoFromFile(Convert.ToInt32(f_hStrSoftPhoneId));
					result = true;
				}
				return result;
			}
		}

		/// <summary>
		/// Unwraps a terminate-connection request and removes the softphone it names. The return
		/// code is always set to SUCCESS; only the bool says whether anything was removed.
		/// </summary>
		public static bool removeSoftphoneFromList(CParsedMessageBundle f_hMsgBundle, ref IxbeDor.ReturnCode f_nReturnCode, List<CVSFInfo> f_hlstRegisteredSF)
		{
			f_nReturnCode = IxbeDor.ReturnCode.SUCCESS;
			BravaRio.CReqTerminateConnection cReqTerminateConnection = (f_hMsgBundle.m_hMessageObject as BravaRio.CReqTerminateConnection);
			return CSDKCoreAuxFuncns.removeSoftphoneFromList(cReqTerminateConnection.m_hStrSoftPhoneId, f_hlstRegisteredSF);
		}

		/// <summary>
		/// Finds a call of one softphone by call ID, or by conference ID when no call ID is given.
		/// A softphone ID and at least one of the two IDs are required; otherwise the result is
		/// null.
		/// </summary>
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
				// The call ID takes priority. When both IDs are given, only the call ID is
				// searched and the conference ID is ignored.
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
					// Both index helpers return -1 when nothing matches, which leaves cvsfcall
					// null.
					if (index >= 0)
					{
						cvsfcall = f_hlstCallObj[index];
					}
					result = cvsfcall;
				}
			}
			return result;
		}

		/// <summary>
		/// Returns the first call in list order whose state equals the given state, or null.
		/// </summary>
		public static CVSFCall getCallOfThisState(List<CVSFCall> f_hlstCallObj, IxbeDor.CallState f_eCallState)
		{
			CVSFCall cvsfcall = null;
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
		/// Searches all softphones' calls for an ID that matches either a call ID or a conference
		/// ID. Each element is checked for its call ID first, then its conference ID, and the
		/// earliest element wins. For example, with [A(callID "5"), B(confID "5")], searching "5"
		/// returns A.
		/// </summary>
		public static CVSFCall getCallWithThisID(List<CVSFCall> f_hlstCallObj, string f_hStrCallID)
		{
			int nLastIndex;
			checked
			{
				nLastIndex = f_hlstCallObj.Count - 1;
			}
			CVSFCall cvsfcall = null;
			int nIndex = 0;
			checked
			{
				while (nIndex <= nLastIndex)
				{
					if (f_hlstCallObj[nIndex].getCallID() == f_hStrCallID)
					{
						cvsfcall = f_hlstCallObj[nIndex];
						break;
					}
					else
					{
						if (f_hlstCallObj[nIndex].getConfCallID() == f_hStrCallID)
						{
							cvsfcall = f_hlstCallObj[nIndex];
							break;
						}
					}
					nIndex++;
				}
				return cvsfcall;
			}
		}

		/// <summary>
		/// A null list yields false; otherwise the result is true when get1stCallOfThisState finds
		/// any call in that state.
		/// </summary>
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
					int nIndex = CSDKCoreAuxFuncns.get1stCallOfThisState(f_hlstCallObj, f_eCallState);
					if (nIndex < 0)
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

		/// <summary>
		/// True when any call in the list has a state other than EINVALID and is not incoming.
		/// False for a null or empty list.
		/// </summary>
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
							if (cvsfcall.getCallState() != IxbeDor.CallState.EINVALID && !cvsfcall.isCallIncoming())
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

		/// <summary>
		/// Builds one of five named call events for a softphone and sends it on that softphone's
		/// client socket. Returns false when the event name, the softphone ID, both call IDs or the
		/// list is missing, or when the softphone is unknown. It also returns false when the name
		/// is unrecognized, the socket is not connected or any exception occurs.
		/// </summary>
		public static bool sendCallEvent(string f_hStrCallEvent, string f_hStrSFID, string f_hStrCallID, bool f_boIsConfCall, string f_hStrConfID, List<CVSFInfo> f_hlstRegisteredSF, string f_hStrMessage)
		{
			BravaRio.CEvtInCallAccepted cEvtInCallAccepted = null;
			BravaRio.CEvtInCallRejected cEvtInCallRejected = null;
			BravaRio.CEvtCallEnded cEvtCallEnded = null;
			CVSFInfo cvsfinfo = null;
			BravaRio.CEvtCallOnHold cEvtCallOnHold = null;
			BravaRio.CEvtHeldCallResumed cEvtHeldCallResumed = null;
			Socket socket = null;
			byte[] arMessage = null;
			bool result;
			checked
			{
				if (string.IsNullOrEmpty(f_hStrCallEvent) || string.IsNullOrEmpty(f_hStrSFID))
				{
					result = false;
				}
				else
				{
					if (string.IsNullOrEmpty(f_hStrCallID) && string.IsNullOrEmpty(f_hStrConfID))
					{
						result = false;
					}
					else
					{
						if (null == f_hlstRegisteredSF)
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
							// The lock is taken on the softphone's socket object, the same object
							// that sendCallEventForDevChange locks. Messages from the two methods
							// to one softphone therefore cannot interleave.
							lock (cvsfinfo.getClientSocket())
							{
								try
								{
									if (0 == f_hStrCallEvent.CompareTo("EvtInCallAccepted"))
									{
										cEvtInCallAccepted = new BravaRio.CEvtInCallAccepted();
										cEvtInCallAccepted.setSoftphoneID(f_hStrSFID);
										cEvtInCallAccepted.setCallID(f_hStrCallID);
										// f_hStrMessage is written into the event's headset-path
										// field for every event type built here.
										cEvtInCallAccepted.setHeadsetPath(f_hStrMessage);
										arMessage = cEvtInCallAccepted.getMessageString();
									}
									else
									{
										if (0 == f_hStrCallEvent.CompareTo("EvtInCallRejected"))
										{
											cEvtInCallRejected = new BravaRio.CEvtInCallRejected();
											cEvtInCallRejected.setSoftphoneID(f_hStrSFID);
											cEvtInCallRejected.setCallID(f_hStrCallID);
											cEvtInCallRejected.setHeadsetPath(f_hStrMessage);
											arMessage = cEvtInCallRejected.getMessageString();
										}
										else
										{
											if (0 == f_hStrCallEvent.CompareTo("EvtCallEnded"))
											{
												cEvtCallEnded = new BravaRio.CEvtCallEnded();
												cEvtCallEnded.setSoftphoneID(f_hStrSFID);
												// For a conference call only the conference ID is
												// placed in the ended event. For a plain call only
												// the call ID is placed in it.
												if (f_boIsConfCall)
												{
													cEvtCallEnded.setConfID(f_hStrConfID);
												}
												else
												{
													cEvtCallEnded.setCallID(f_hStrCallID);
												}
												cEvtCallEnded.setHeadsetPath(f_hStrMessage);
												if (null != cvsfinfo)
												{
													// Ending a call also clears the softphone's stored
													// mute flag. This happens even if the send below
													// later fails.
													cvsfinfo.setMuteStatus(false);
												}
												arMessage = cEvtCallEnded.getMessageString();
											}
											else
											{
												if (0 == f_hStrCallEvent.CompareTo("EvtCallOnHold"))
												{
													cEvtCallOnHold = new BravaRio.CEvtCallOnHold();
													cEvtCallOnHold.setSoftphoneID(f_hStrSFID);
													cEvtCallOnHold.setCallID(f_hStrCallID);
													cEvtCallOnHold.setHeadsetPath(f_hStrMessage);
													arMessage = cEvtCallOnHold.getMessageString();
												}
												else
												{
													if (0 == f_hStrCallEvent.CompareTo("EvtHeldCallResumed"))
													{
														cEvtHeldCallResumed = new BravaRio.CEvtHeldCallResumed();
														cEvtHeldCallResumed.setSoftphoneID(f_hStrSFID);
														cEvtHeldCallResumed.setCallID(f_hStrCallID);
														cEvtHeldCallResumed.setHeadsetPath(f_hStrMessage);
														arMessage = cEvtHeldCallResumed.getMessageString();
														// The pause runs while the socket lock is still
														// held, so other senders to this softphone wait
														// through it as well.
														NativeMethods.Sleep(201U);
													}
												}
											}
										}
									}
									socket = cvsfinfo.getClientSocket();
									// Nothing is sent if the event name matched none of the known
									// names (the message is still null) or if the socket has closed.
									// In both cases the method returns false.
									if (null != socket && socket.Connected && null != arMessage)
									{
										socket.Send(arMessage);
										result = true;
									}
									else
									{
										result = false;
									}
								}
								catch (Exception)
								{
									// Any exception from building or sending, for example a socket
									// error, is turned into a false result.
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
		/// Ends every call that counts as active, as the comment in the loop defines it. For each
		/// such call it sends an EvtCallEnded event to the owning softphone and removes the call
		/// from the list. Calls that are not active stay in the list. The result is always true,
		/// and send failures are not reported.
		/// </summary>
		public static bool endAllActiveStateCalls(List<CVSFCall> f_hlstCallObj, List<CVSFInfo> f_hlstRegisteredSF)
		{
			CVSFCall cvsfcall = null;
			int nIndex = 0;
			string hStrMessage = string.Empty;
			checked
			{
				// The index moves on only when the current call is kept. After a Remove, the next
				// call shifts into the same index. For example, [connected C1, ringing incoming
				// C2, outgoing C3] sends for C1 and removes it, keeps C2 at index 0, then sends
				// for C3 and removes it, leaving [C2].
				while (f_hlstCallObj.Count > nIndex)
				{
					cvsfcall = f_hlstCallObj[nIndex];
					// A call is ended if it is connected, or if it is an outgoing call that has
					// a state (for example, still ringing out). Incoming calls that are not yet
					// active are kept.
					if (IxbeDor.CallState.ECS_CONNECTED == cvsfcall.getCallState() || (!cvsfcall.isCallIncoming() && IxbeDor.CallState.EINVALID != cvsfcall.getCallState()))
					{
						if (cvsfcall.isConferenceCall())
						{
							// A conference call passes true, so sendCallEvent puts the conference
							// ID in the event rather than the call ID.
							CSDKCoreAuxFuncns.sendCallEvent("EvtCallEnded", cvsfcall.getSoftphoneID(), cvsfcall.getCallID(), true, cvsfcall.getConfCallID(), f_hlstRegisteredSF, hStrMessage);
						}
						else
						{
							CSDKCoreAuxFuncns.sendCallEvent("EvtCallEnded", cvsfcall.getSoftphoneID(), cvsfcall.getCallID(), false, string.Empty, f_hlstRegisteredSF, hStrMessage);
						}
						// The call is removed whether or not the ended event was sent.
						f_hlstCallObj.Remove(cvsfcall);
					}
					else
					{
						nIndex++;
					}
				}
				return true;
			}
		}

		/// <summary>
		/// Reports whether any registered softphone is muted. A null list gives false.
		/// </summary>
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
					bool boMuted = false;
					CVSFInfo cvsfinfo = null;
					using (List<CVSFInfo>.Enumerator enumerator = f_hlstRegisteredSF.GetEnumerator())
					{
						while (enumerator.MoveNext())
						{
							cvsfinfo = enumerator.Current;
							// Once any softphone reports mute, boMuted stays true for the rest of
							// the loop. So the result is true if at least one registered softphone
							// is muted, and false for an empty list.
							boMuted = boMuted || cvsfinfo.getMuteStatus();
						}
					}
					result = boMuted;
				}
				return result;
			}
		}

		/// <summary>
		/// Sets the mute flag only for a known softphone that supports mute. An unknown ID or a
		/// softphone without mute support is ignored without any signal to the caller.
		/// </summary>
		public static void setVSFMuteStatus(string f_hStrSFID, List<CVSFInfo> f_hlstRegisteredSF, bool f_boMuteStatus)
		{
			CVSFInfo cvsfinfo = CSDKCoreAuxFuncns.getSoftphoneFromID(f_hStrSFID, f_hlstRegisteredSF);
			if (null != cvsfinfo)
			{
				if (cvsfinfo.isMuteSupported())
				{
					cvsfinfo.setMuteStatus(f_boMuteStatus);
				}
			}
		}

		/// <summary>
		/// Builds an off-hook event for the softphone, carrying the response ID and, when a headset
		/// is given, its USB path. It returns the bytes without sending them. It returns null when
		/// either ID is empty or the list is null.
		/// </summary>
		public static byte[] sendOffHookEvent(string f_hStrSFID, string f_hStrResponseID, List<CVSFInfo> f_hlstRegisteredSF, ref string f_hStrMessage, CHeadsetInfo f_hHeadset)
		{
			BravaRio.CEvtOffHook cEvtOffHook = null;
			CVSFInfo cvsfinfo = null;
			byte[] arMessage = null;
			byte[] result;
			checked
			{
				if (string.IsNullOrEmpty(f_hStrSFID) || string.IsNullOrEmpty(f_hStrResponseID))
				{
					result = arMessage;
				}
				else
				{
					if (null == f_hlstRegisteredSF)
					{
						result = arMessage;
					}
					else
					{
						// The lookup result does not gate the output. An ID not in the list still
						// produces a message.
						cvsfinfo = CSDKCoreAuxFuncns.getSoftphoneFromID(f_hStrSFID, f_hlstRegisteredSF);
						cEvtOffHook = new BravaRio.CEvtOffHook();
						cEvtOffHook.setSoftphoneID(f_hStrSFID);
						cEvtOffHook.setIDForResponse(f_hStrResponseID);
						// With a null headset the event is built without a headset path.
						if (null != f_hHeadset)
						{
							cEvtOffHook.setHeadsetPath(f_hHeadset.m_hStrUSBHSPath);
						}
						arMessage = cEvtOffHook.getMessageString();
						result = arMessage;
					}
				}
				return result;
			}
		}

		/// <summary>
		/// Builds an on-hook event carrying only the softphone ID. The response ID must be
		/// non-empty to get a message but is not placed in it. It returns null on the same missing
		/// inputs as sendOffHookEvent and does not send anything.
		/// </summary>
		public static byte[] sendOnHookEvent(string f_hStrSFID, string f_hStrResponseID, List<CVSFInfo> f_hlstRegisteredSF, ref string f_hStrMessage)
		{
			byte[] arMessage = null;
			BravaRio.CEvtOnHook cEvtOnHook = null;
			CVSFInfo cvsfinfo = null;
			checked
			{
				byte[] result;
				if (string.IsNullOrEmpty(f_hStrSFID) || string.IsNullOrEmpty(f_hStrResponseID))
				{
					result = arMessage;
				}
				else
				{
					if (null == f_hlstRegisteredSF)
					{
						result = arMessage;
					}
					else
					{
						cvsfinfo = CSDKCoreAuxFuncns.getSoftphoneFromID(f_hStrSFID, f_hlstRegisteredSF);
						cEvtOnHook = new BravaRio.CEvtOnHook();
						cEvtOnHook.setSoftphoneID(f_hStrSFID);
						arMessage = cEvtOnHook.getMessageString();
						result = arMessage;
					}
				}
				return result;
			}
		}

		/// <summary>
		/// Builds a redial event with the softphone ID, the response ID and the given headset path,
		/// and returns the bytes unsent. It returns null when either ID is empty or the list is
		/// null. As with the hook events, an unknown softphone ID still produces a message.
		/// </summary>
		public static byte[] redialLastUser(string f_hStrSFID, string f_hStrResponseID, List<CVSFInfo> f_hlstRegisteredSF, ref string f_hStrMessage, string f_hStrHeadsetPath)
		{
			BravaRio.CEvtRedialLastUser cEvtRedialLastUser = null;
			CVSFInfo cvsfinfo = null;
			byte[] arMessage = null;
			byte[] result;
			checked
			{
				if (string.IsNullOrEmpty(f_hStrSFID) || string.IsNullOrEmpty(f_hStrResponseID))
				{
					result = arMessage;
				}
				else
				{
					if (null == f_hlstRegisteredSF)
					{
						result = arMessage;
					}
					else
					{
						cvsfinfo = CSDKCoreAuxFuncns.getSoftphoneFromID(f_hStrSFID, f_hlstRegisteredSF);
						cEvtRedialLastUser = new BravaRio.CEvtRedialLastUser();
						cEvtRedialLastUser.setSoftphoneID(f_hStrSFID);
						cEvtRedialLastUser.setIDForResponse(f_hStrResponseID);
						cEvtRedialLastUser.setHeadsetPath(f_hStrHeadsetPath);
						arMessage = cEvtRedialLastUser.getMessageString();
						result = arMessage;
					}
				}
				return result;
			}
		}

		/// <summary>
		/// Compares the installed version read from the registry with the minimum version this code
		/// requires. It returns false only when the installed version is strictly lower.
		/// </summary>
		public static bool isSDKSupportedByHSU()
		{
			string hStrCurrentVersion = CSDKCoreAuxFuncns.getCurrentHSUVersion();
			string hStrSupportedVersion = CSDKCoreAuxFuncns.getSupportedHSUVersion();
			bool result;
			checked
			{
				// An empty or missing installed-version value counts as supported.
				if (string.IsNullOrEmpty(hStrCurrentVersion))
				{
					result = true;
				}
				else
				{
					// For example, installed "2.1" against required "2.3" compares to -1, so the
					// result is false. Installed "2.3" or "2.10" gives 0 or 1, so the result is
					// true.
					int nComparison = CSDKCoreAuxFuncns.compareVersions(hStrCurrentVersion, hStrSupportedVersion);
					if (nComparison < 0)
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

		/// <summary>
		/// Builds a mute event for the softphone with f_hStrMessage as the headset path, and
		/// returns the bytes without sending them. Returns null when the ID is empty or the list is
		/// null; an unknown ID still yields a message.
		/// </summary>
		public static byte[] sendMuteSFEvent(string f_hStrSFID, List<CVSFInfo> f_hlstRegisteredSF, string f_hStrMessage)
		{
			BravaRio.CEvtMuteSoftphone cEvtMuteSoftphone = null;
			CVSFInfo cvsfinfo = null;
			byte[] arMessage = null;
			byte[] result;
			checked
			{
				if (string.IsNullOrEmpty(f_hStrSFID) || null == f_hlstRegisteredSF)
				{
					result = arMessage;
				}
				else
				{
					cvsfinfo = CSDKCoreAuxFuncns.getSoftphoneFromID(f_hStrSFID, f_hlstRegisteredSF);
					cEvtMuteSoftphone = new BravaRio.CEvtMuteSoftphone();
					cEvtMuteSoftphone.setSoftphoneID(f_hStrSFID);
					cEvtMuteSoftphone.setHeadsetPath(f_hStrMessage);
					arMessage = cEvtMuteSoftphone.getMessageString();
					result = arMessage;
				}
				return result;
			}
		}

		/// <summary>
		/// Builds the unmute counterpart of sendMuteSFEvent under the same null rules.
		/// f_hStrMessage is used as the headset path.
		/// </summary>
		public static byte[] sendUnmuteSFEvent(string f_hStrSFID, List<CVSFInfo> f_hlstRegisteredSF, ref string f_hStrMessage)
		{
			BravaRio.CEvtUnmuteSoftphone cEvtUnmuteSoftphone = null;
			CVSFInfo cvsfinfo = null;
			byte[] arMessage = null;
			byte[] result;
			checked
			{
				if (string.IsNullOrEmpty(f_hStrSFID) || null == f_hlstRegisteredSF)
				{
					result = arMessage;
				}
				else
				{
					cvsfinfo = CSDKCoreAuxFuncns.getSoftphoneFromID(f_hStrSFID, f_hlstRegisteredSF);
					cEvtUnmuteSoftphone = new BravaRio.CEvtUnmuteSoftphone();
					cEvtUnmuteSoftphone.setSoftphoneID(f_hStrSFID);
					cEvtUnmuteSoftphone.setHeadsetPath(f_hStrMessage);
					arMessage = cEvtUnmuteSoftphone.getMessageString();
					result = arMessage;
				}
				return result;
			}
		}

		/// <summary>
		/// Builds a headset-connected or headset-disconnected event from the headset's name, model
		/// and USB path, and returns the serialized bytes. It returns null when the headset is
		/// null. Both event types are serialized through IXMLMessageInterface, so one
		/// getMessageString call covers either branch.
		/// </summary>
		public static byte[] sendHSConnecnEvent(bool f_boHSConnected, CHeadsetInfo f_hHeadset, ref string f_hStrMessage)
		{
			byte[] result = null;
			IXMLMessageInterface ixmlMessageInterface = null;
			BravaRio.CEvtHeadsetConnected cEvtHeadsetConnected = null;
			BravaRio.CEvtHeadsetDisconnected cEvtHeadsetDisconnected = null;
			checked
			{
				if (null == f_hHeadset)
				{
					return result;
				}
				else
				{
					if (f_boHSConnected)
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
						if (null != f_hHeadset)
						{
							cEvtHeadsetDisconnected.setHeadsetName(f_hHeadset.m_hStrHSName);
							cEvtHeadsetDisconnected.setHeadsetModel(f_hHeadset.m_hStrModel);
							cEvtHeadsetDisconnected.setHeadsetPath(f_hHeadset.m_hStrUSBHSPath);
						}
						ixmlMessageInterface = cEvtHeadsetDisconnected;
					}
					result = ixmlMessageInterface.getMessageString();
				}
				return result;
			}
		}

		/// <summary>
		/// Re-reads the settings store and returns the port stored for the XML message listener.
		/// </summary>
		public static int getPortNumberForCore()
		{
			TalsaZa.CSDKDataManager csdkdataManager = TalsaZa.CSDKDataManager.getInstance();
			csdkdataManager.read();
			int result;
			checked
			{
				result = csdkdataManager.m_hAppPDSData.m_nXMLMsgListenerPort;
			}
			return result;
		}

		/// <summary>
		/// Persists a new listener port only when it differs from the stored one. The in-memory
		/// copy is updated first, then written under the "PortNumber" key, so an unchanged port
		/// causes no write.
		/// </summary>
		public static void modifyPortNumberInPDS(int f_nPortNumber)
		{
			TalsaZa.CSDKDataManager csdkdataManager = TalsaZa.CSDKDataManager.getInstance();
			csdkdataManager.read();
			int nXMLMsgListenerPort = csdkdataManager.m_hAppPDSData.m_nXMLMsgListenerPort;
			checked
			{
				if (nXMLMsgListenerPort != f_nPortNumber)
				{
					csdkdataManager.m_hAppPDSData.m_nXMLMsgListenerPort = f_nPortNumber;
					csdkdataManager.write("PortNumber", f_nPortNumber);
				}
			}
		}

		/// <summary>
		/// Returns the path of Exception.log inside the logs folder, creating the folder first if
		/// it does not exist. Calling this method therefore has a side effect on disk.
		/// </summary>
		public static string getExceptionLogFileName()
		{
			string result = null;
			string hStrLogsFolder = CCommonUtilities.getLogsFolder();
			checked
			{
				if (!Directory.Exists(hStrLogsFolder))
				{
					Directory.CreateDirectory(hStrLogsFolder);
				}
				// The path is joined with a literal backslash, giving "<logs
				// folder>\Exception.log".
				result = string.Format("{0}\\Exception.log", hStrLogsFolder);
				return result;
			}
		}

		/// <summary>
		/// Re-reads the settings store and returns its flag for logging entries to a file.
		/// </summary>
		public static bool getLoggingSetting()
		{
			TalsaZa.CSDKDataManager csdkdataManager = TalsaZa.CSDKDataManager.getInstance();
			csdkdataManager.read();
			checked
			{
				return csdkdataManager.m_hAppPDSData.m_boLogEntriesToFile;
			}
		}

		/// <summary>
		/// Builds a listener-closed event that carries the given reason and returns the bytes.
		/// Nothing is sent on the socket here.
		/// </summary>
		public static byte[] sendListenerClosedEvent(Socket f_hSocket, string f_hStrReason)
		{
			BravaRio.CEvtListenerClosed cEvtListenerClosed = null;
			byte[] arMessage = null;
			byte[] result;
			checked
			{
				cEvtListenerClosed = new BravaRio.CEvtListenerClosed();
				cEvtListenerClosed.setReason(f_hStrReason);
				arMessage = cEvtListenerClosed.getMessageString();
				result = arMessage;
				return result;
			}
		}

		/// <summary>
		/// Shows a modal OK box with the not-supported message. It blocks the calling thread until
		/// it is dismissed. DefaultDesktopOnly places it on the default desktop.
		/// </summary>
		public static void showHSUNotSupportedMsg()
		{
			string hStrMessage = IxbeDor.CSDKStringDefines.SDK_NOT_SUPPORTED_BY_HSU_VERSION_MESSAGE;
			string hStrCaption = IxbeDor.CSDKStringDefines.SDK_APPLICATION_NAME;
			MessageBox.Show(hStrMessage, hStrCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
		}

		/// <summary>
		/// Builds the acknowledgement for a parsed request. It first selects on the message
		/// category and then on the exact request name. Each ack copies the request ID and
		/// softphone ID from the request, adds the call, conference or device fields that request
		/// carries, and adds the return code as an int. The result is null when the name is empty,
		/// the bundle is null, or the name does not match any request in the given category.
		/// </summary>
		public static byte[] getAckString(string f_hStrMessageName, string f_hStrSFID, XmlDefines.XMLMessageType f_eMessageType, CParsedMessageBundle f_hMsgObject, IxbeDor.ReturnCode f_nReturnCode)
		{
			byte[] arMessage = null;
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
			byte[] result;
			checked
			{
				if (string.IsNullOrEmpty(f_hStrMessageName))
				{
					result = arMessage;
				}
				else
				{
					if (null == f_hMsgObject)
					{
						result = arMessage;
					}
					else
					{
						XmlDefines.XMLMessageType xmlmessageType = f_eMessageType;
						// The category must agree with the name. For example, "ReqMuteHeadset"
						// under ECALLEVENTS matches no branch and gives null.
						switch (xmlmessageType)
						{
						case XmlDefines.XMLMessageType.ECLIENTCONTROL:
						{
							if (0 == f_hStrMessageName.CompareTo("ReqEstablishConnection"))
							{
								// Each branch casts the bundle's object with as. The name must
								// agree with the parsed object's type, or the cast yields null and
								// the next line dereferences it.
								cReqEstablishConnection = (f_hMsgObject.m_hMessageObject as BravaRio.CReqEstablishConnection);
								cAckEstablishConnection = new BravaRio.CAckEstablishConnection();
								cAckEstablishConnection.setRequestID(cReqEstablishConnection.m_hStrRequestId);
								// The establish-connection ack takes the softphone ID from the
								// caller's parameter. Every other ack copies it from the request.
								cAckEstablishConnection.setSoftphoneID(f_hStrSFID);
								cAckEstablishConnection.setReturnCode((int)f_nReturnCode);
								arMessage = cAckEstablishConnection.getMessageString();
							}
							else
							{
								if (0 == f_hStrMessageName.CompareTo("ReqTerminateConnection"))
								{
									cReqTerminateConnection = (f_hMsgObject.m_hMessageObject as BravaRio.CReqTerminateConnection);
									cAckTerminateConnection = new BravaRio.CAckTerminateConnection();
									cAckTerminateConnection.setRequestID(cReqTerminateConnection.m_hStrRequestId);
									cAckTerminateConnection.setSoftphoneID(cReqTerminateConnection.m_hStrSoftPhoneId);
									cAckTerminateConnection.setReturnCode((int)f_nReturnCode);
									arMessage = cAckTerminateConnection.getMessageString();
								}
								else
								{
									if (0 == f_hStrMessageName.CompareTo("ReqSFLoggedIn"))
									{
										cReqSFLoggedIn = (f_hMsgObject.m_hMessageObject as BravaRio.CReqSFLoggedIn);
										cAckSFLoggedIn = new BravaRio.CAckSFLoggedIn();
										cAckSFLoggedIn.setRequestID(cReqSFLoggedIn.m_hStrRequestId);
										cAckSFLoggedIn.setSoftphoneID(cReqSFLoggedIn.m_hStrSoftPhoneId);
										cAckSFLoggedIn.setReturnCode((int)f_nReturnCode);
										arMessage = cAckSFLoggedIn.getMessageString();
									}
									else
									{
										if (0 == f_hStrMessageName.CompareTo("ReqSFLoggedOut"))
										{
											cReqSFLoggedOut = (f_hMsgObject.m_hMessageObject as BravaRio.CReqSFLoggedOut);
											cAckSFLoggedOut = new BravaRio.CAckSFLoggedOut();
											cAckSFLoggedOut.setRequestID(cReqSFLoggedOut.m_hStrRequestId);
											cAckSFLoggedOut.setSoftphoneID(cReqSFLoggedOut.m_hStrSoftPhoneId);
											cAckSFLoggedOut.setReturnCode((int)f_nReturnCode);
											arMessage = cAckSFLoggedOut.getMessageString();
										}
									}
								}
							}
							break;
						}
						case XmlDefines.XMLMessageType.ECALLEVENTS:
						{
							if (0 == f_hStrMessageName.CompareTo("ReqIncomingCall"))
							{
								cReqIncomingCall = (f_hMsgObject.m_hMessageObject as BravaRio.CReqIncomingCall);
								cAckIncomingCall = new BravaRio.CAckIncomingCall();
								cAckIncomingCall.setRequestID(cReqIncomingCall.m_hStrRequestId);
								cAckIncomingCall.setSoftphoneID(cReqIncomingCall.getSoftphoneID());
								cAckIncomingCall.setCallID(cReqIncomingCall.m_hStrCallID);
								cAckIncomingCall.setReturnCode((int)f_nReturnCode);
								arMessage = cAckIncomingCall.getMessageString();
							}
							else
							{
								if (0 == f_hStrMessageName.CompareTo("ReqFirstIncomingCall"))
								{
									// A first incoming call is acknowledged with the same ack type
									// as an ordinary incoming call, filled the same way.
									cReqFirstIncomingCall = (f_hMsgObject.m_hMessageObject as BravaRio.CReqFirstIncomingCall);
									cAckIncomingCall2 = new BravaRio.CAckIncomingCall();
									cAckIncomingCall2.setRequestID(cReqFirstIncomingCall.m_hStrRequestId);
									cAckIncomingCall2.setSoftphoneID(cReqFirstIncomingCall.getSoftphoneID());
									cAckIncomingCall2.setCallID(cReqFirstIncomingCall.m_hStrCallID);
									cAckIncomingCall2.setReturnCode((int)f_nReturnCode);
									arMessage = cAckIncomingCall2.getMessageString();
								}
								else
								{
									if (0 == f_hStrMessageName.CompareTo("ReqInCallAccepted"))
									{
										cReqInCallAccepted = (f_hMsgObject.m_hMessageObject as BravaRio.CReqInCallAccepted);
										cAckInCallAccepted = new BravaRio.CAckInCallAccepted();
										cAckInCallAccepted.setRequestID(cReqInCallAccepted.m_hStrRequestId);
										cAckInCallAccepted.setSoftphoneID(cReqInCallAccepted.getSoftphoneID());
										cAckInCallAccepted.setCallID(cReqInCallAccepted.m_hStrCallID);
										cAckInCallAccepted.setReturnCode((int)f_nReturnCode);
										arMessage = cAckInCallAccepted.getMessageString();
									}
									else
									{
										if (0 == f_hStrMessageName.CompareTo("ReqActiveDeviceChanged"))
										{
											cReqActiveDeviceChanged = (f_hMsgObject.m_hMessageObject as BravaRio.CReqActiveDeviceChanged);
											cAckActiveDeviceChanged = new BravaRio.CAckActiveDeviceChanged();
											cAckActiveDeviceChanged.setRequestID(cReqActiveDeviceChanged.m_hStrRequestId);
											cAckActiveDeviceChanged.setSoftphoneID(cReqActiveDeviceChanged.getSoftphoneID());
											// Besides the IDs, the device-change ack echoes the
											// headset path and status from the request.
											cAckActiveDeviceChanged.setHSPath(cReqActiveDeviceChanged.m_hStrHSPath);
											cAckActiveDeviceChanged.setReturnCode((int)f_nReturnCode);
											cAckActiveDeviceChanged.setHSStatus(cReqActiveDeviceChanged.m_hStrHSStatus);
											arMessage = cAckActiveDeviceChanged.getMessageString();
										}
										else
										{
											if (0 == f_hStrMessageName.CompareTo("ReqCallEnded"))
											{
												cReqCallEnded = (f_hMsgObject.m_hMessageObject as BravaRio.CReqCallEnded);
												cAckCallEnded = new BravaRio.CAckCallEnded();
												cAckCallEnded.setRequestID(cReqCallEnded.m_hStrRequestId);
												cAckCallEnded.setSoftphoneID(cReqCallEnded.getSoftphoneID());
												cAckCallEnded.setReturnCode((int)f_nReturnCode);
												cAckCallEnded.setCallID(cReqCallEnded.m_hStrCallID);
												arMessage = cAckCallEnded.getMessageString();
											}
											else
											{
												if (0 == f_hStrMessageName.CompareTo("ReqInCallRejected"))
												{
													cReqInCallRejected = (f_hMsgObject.m_hMessageObject as BravaRio.CReqInCallRejected);
													cAckInCallRejected = new BravaRio.CAckInCallRejected();
													cAckInCallRejected.setRequestID(cReqInCallRejected.m_hStrRequestId);
													cAckInCallRejected.setSoftphoneID(cReqInCallRejected.getSoftphoneID());
													cAckInCallRejected.setCallID(cReqInCallRejected.m_hStrCallID);
													cAckInCallRejected.setReturnCode((int)f_nReturnCode);
													arMessage = cAckInCallRejected.getMessageString();
												}
												else
												{
													if (0 == f_hStrMessageName.CompareTo("ReqCallHeld"))
													{
														cReqCallHeld = (f_hMsgObject.m_hMessageObject as BravaRio.CReqCallHeld);
														cAckCallHeld = new BravaRio.CAckCallHeld();
														cAckCallHeld.setRequestID(cReqCallHeld.m_hStrRequestId);
														cAckCallHeld.setSoftphoneID(cReqCallHeld.getSoftphoneID());
														cAckCallHeld.setCallID(cReqCallHeld.m_hStrCallID);
														cAckCallHeld.setReturnCode((int)f_nReturnCode);
														arMessage = cAckCallHeld.getMessageString();
													}
													else
													{
														if (0 == f_hStrMessageName.CompareTo("ReqHeldCallResumed"))
														{
															cReqHeldCallResumed = (f_hMsgObject.m_hMessageObject as BravaRio.CReqHeldCallResumed);
															cAckHeldCallResumed = new BravaRio.CAckHeldCallResumed();
															cAckHeldCallResumed.setRequestID(cReqHeldCallResumed.m_hStrRequestId);
															cAckHeldCallResumed.setSoftphoneID(cReqHeldCallResumed.getSoftphoneID());
															cAckHeldCallResumed.setCallID(cReqHeldCallResumed.m_hStrCallID);
															cAckHeldCallResumed.setReturnCode((int)f_nReturnCode);
															arMessage = cAckHeldCallResumed.getMessageString();
														}
														else
														{
															if (0 == f_hStrMessageName.CompareTo("ReqOutgoingCall"))
															{
																cReqOutgoingCall = (f_hMsgObject.m_hMessageObject as BravaRio.CReqOutgoingCall);
																cAckOutgoingCall = new BravaRio.CAckOutgoingCall();
																cAckOutgoingCall.setRequestID(cReqOutgoingCall.m_hStrRequestId);
																cAckOutgoingCall.setSoftphoneID(cReqOutgoingCall.getSoftphoneID());
																cAckOutgoingCall.setCallID(cReqOutgoingCall.m_hStrCallID);
																cAckOutgoingCall.setReturnCode((int)f_nReturnCode);
																arMessage = cAckOutgoingCall.getMessageString();
															}
															else
															{
																if (0 == f_hStrMessageName.CompareTo("ReqOutCallAccepted"))
																{
																	cReqOutCallAccepted = (f_hMsgObject.m_hMessageObject as BravaRio.CReqOutCallAccepted);
																	cAckOutCallAccepted = new BravaRio.CAckOutCallAccepted();
																	cAckOutCallAccepted.setRequestID(cReqOutCallAccepted.m_hStrRequestId);
																	cAckOutCallAccepted.setSoftphoneID(cReqOutCallAccepted.getSoftphoneID());
																	cAckOutCallAccepted.setCallID(cReqOutCallAccepted.m_hStrCallID);
																	cAckOutCallAccepted.setReturnCode((int)f_nReturnCode);
																	arMessage = cAckOutCallAccepted.getMessageString();
																}
																else
																{
																	if (0 == f_hStrMessageName.CompareTo("ReqOutCallRejected"))
																	{
																		cReqOutCallRejected = (f_hMsgObject.m_hMessageObject as BravaRio.CReqOutCallRejected);
																		cAckOutCallRejected = new BravaRio.CAckOutCallRejected();
																		cAckOutCallRejected.setRequestID(cReqOutCallRejected.m_hStrRequestId);
																		cAckOutCallRejected.setSoftphoneID(cReqOutCallRejected.getSoftphoneID());
																		cAckOutCallRejected.setCallID(cReqOutCallRejected.m_hStrCallID);
																		cAckOutCallRejected.setReturnCode((int)f_nReturnCode);
																		arMessage = cAckOutCallRejected.getMessageString();
																	}
																	else
																	{
																		if (0 == f_hStrMessageName.CompareTo("ReqStartConfCall"))
																		{
																			cReqStartConfCall = (f_hMsgObject.m_hMessageObject as BravaRio.CReqStartConfCall);
																			cAckStartConfCall = new BravaRio.CAckStartConfCall();
																			cAckStartConfCall.setRequestID(cReqStartConfCall.m_hStrRequestId);
																			cAckStartConfCall.setSoftphoneID(cReqStartConfCall.getSoftphoneID());
																			cAckStartConfCall.setConfID(cReqStartConfCall.m_hStrConfID);
																			cAckStartConfCall.setReturnCode((int)f_nReturnCode);
																			arMessage = cAckStartConfCall.getMessageString();
																		}
																		else
																		{
																			if (0 == f_hStrMessageName.CompareTo("ReqEndConfCall"))
																			{
																				cReqEndConfCall = (f_hMsgObject.m_hMessageObject as BravaRio.CReqEndConfCall);
																				cAckEndConfCall = new BravaRio.CAckEndConfCall();
																				cAckEndConfCall.setRequestID(cReqEndConfCall.m_hStrRequestId);
																				cAckEndConfCall.setSoftphoneID(cReqEndConfCall.getSoftphoneID());
																				cAckEndConfCall.setConfID(cReqEndConfCall.m_hStrConfID);
																				cAckEndConfCall.setReturnCode((int)f_nReturnCode);
																				arMessage = cAckEndConfCall.getMessageString();
																			}
																			else
																			{
																				if (0 == f_hStrMessageName.CompareTo("ReqConfCallOnHold"))
																				{
																					cReqConfCallOnHold = (f_hMsgObject.m_hMessageObject as BravaRio.CReqConfCallOnHold);
																					cAckConfCallOnHold = new BravaRio.CAckConfCallOnHold();
																					cAckConfCallOnHold.setRequestID(cReqConfCallOnHold.m_hStrRequestId);
																					cAckConfCallOnHold.setSoftphoneID(cReqConfCallOnHold.getSoftphoneID());
																					cAckConfCallOnHold.setConfID(cReqConfCallOnHold.m_hStrConfID);
																					cAckConfCallOnHold.setReturnCode((int)f_nReturnCode);
																					arMessage = cAckConfCallOnHold.getMessageString();
																				}
																				else
																				{
																					if (0 == f_hStrMessageName.CompareTo("ReqHeldConfCallResumed"))
																					{
																						cReqHeldConfCallResumed = (f_hMsgObject.m_hMessageObject as BravaRio.CReqHeldConfCallResumed);
																						cAckHeldConfCallResumed = new BravaRio.CAckHeldConfCallResumed();
																						cAckHeldConfCallResumed.setRequestID(cReqHeldConfCallResumed.m_hStrRequestId);
																						cAckHeldConfCallResumed.setSoftphoneID(cReqHeldConfCallResumed.getSoftphoneID());
																						cAckHeldConfCallResumed.setConfID(cReqHeldConfCallResumed.m_hStrConfID);
																						cAckHeldConfCallResumed.setReturnCode((int)f_nReturnCode);
																						arMessage = cAckHeldConfCallResumed.getMessageString();
																					}
																					else
																					{
																						if (0 == f_hStrMessageName.CompareTo("ReqCallFailed"))
																						{
																							cReqCallFailed = (f_hMsgObject.m_hMessageObject as BravaRio.CReqCallFailed);
																							cAckCallFailed = new BravaRio.CAckCallFailed();
																							cAckCallFailed.setRequestID(cReqCallFailed.m_hStrRequestId);
																							cAckCallFailed.setSoftphoneID(cReqCallFailed.getSoftphoneID());
																							cAckCallFailed.setCallID(cReqCallFailed.m_hStrCallID);
																							// The call-failed ack carries both the call ID and
																							// the conference ID from the request.
																							cAckCallFailed.setConfID(cReqCallFailed.m_hStrConfID);
																							cAckCallFailed.setReturnCode((int)f_nReturnCode);
																							arMessage = cAckCallFailed.getMessageString();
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
							// The mute and unmute acks carry only the request ID, softphone ID and
							// return code.
							if (0 == f_hStrMessageName.CompareTo("ReqMuteHeadset"))
							{
								cReqMuteHeadset = (f_hMsgObject.m_hMessageObject as BravaRio.CReqMuteHeadset);
								cAckMuteHeadset = new BravaRio.CAckMuteHeadset();
								cAckMuteHeadset.setRequestID(cReqMuteHeadset.m_hStrRequestId);
								cAckMuteHeadset.setSoftphoneID(cReqMuteHeadset.getSoftphoneID());
								cAckMuteHeadset.setReturnCode((int)f_nReturnCode);
								arMessage = cAckMuteHeadset.getMessageString();
							}
							else
							{
								if (0 == f_hStrMessageName.CompareTo("ReqUnmuteHeadset"))
								{
									cReqUnmuteHeadset = (f_hMsgObject.m_hMessageObject as BravaRio.CReqUnmuteHeadset);
									cAckUnmuteHeadset = new BravaRio.CAckUnmuteHeadset();
									cAckUnmuteHeadset.setRequestID(cReqUnmuteHeadset.m_hStrRequestId);
									cAckUnmuteHeadset.setSoftphoneID(cReqUnmuteHeadset.getSoftphoneID());
									cAckUnmuteHeadset.setReturnCode((int)f_nReturnCode);
									arMessage = cAckUnmuteHeadset.getMessageString();
								}
							}
							break;
						}
						case XmlDefines.XMLMessageType.ELOGEVENTS:
						{
							// The logging acks carry the same three fields. Changing the logging
							// setting itself is not done here.
							if (0 == f_hStrMessageName.CompareTo("ReqEnableLogging"))
							{
								cReqEnableLogging = (f_hMsgObject.m_hMessageObject as BravaRio.CReqEnableLogging);
								cAckEnableLogging = new BravaRio.CAckEnableLogging();
								cAckEnableLogging.setRequestID(cReqEnableLogging.m_hStrRequestId);
								cAckEnableLogging.setSoftphoneID(cReqEnableLogging.getSoftphoneID());
								cAckEnableLogging.setReturnCode((int)f_nReturnCode);
								arMessage = cAckEnableLogging.getMessageString();
							}
							else
							{
								if (0 == f_hStrMessageName.CompareTo("ReqDisableLogging"))
								{
									cReqDisableLogging = (f_hMsgObject.m_hMessageObject as BravaRio.CReqDisableLogging);
									cAckDisableLogging = new BravaRio.CAckDisableLogging();
									cAckDisableLogging.setRequestID(cReqDisableLogging.m_hStrRequestId);
									cAckDisableLogging.setSoftphoneID(cReqDisableLogging.getSoftphoneID());
									cAckDisableLogging.setReturnCode((int)f_nReturnCode);
									arMessage = cAckDisableLogging.getMessageString();
								}
							}
							break;
						}
						}
						result = arMessage;
					}
				}
				return result;
			}
		}

		/// <summary>
		/// Re-reads the settings store and returns its list of supported VID strings. The list
		/// object is the one held by the store, so changes made by the caller are visible there
		/// too.
		/// </summary>
		public static List<string> getListOfSupportedVID()
		{
			TalsaZa.CSDKDataManager csdkdataManager = TalsaZa.CSDKDataManager.getInstance();
			csdkdataManager.read();
			List<string> result = csdkdataManager.m_hAppPDSData.m_hlstStrVIDSupportedHS;
			return result;
		}

		/// <summary>
		/// Same as getListOfSupportedVID, for the store's other headset list. The shared list
		/// object is returned, not a copy.
		/// </summary>
		public static List<string> getAMSupportedHS()
		{
			TalsaZa.CSDKDataManager csdkdataManager = TalsaZa.CSDKDataManager.getInstance();
			csdkdataManager.read();
			List<string> result = csdkdataManager.m_hAppPDSData.m_hlstAMSupportedHS;
			return result;
		}

		/// <summary>
		/// Builds the path of the persisted softphone info file in the install folder.
		/// getHSUInstallLocn creates that folder when it is missing.
		/// </summary>
		public static string getVSFInfoFileName()
		{
			string hStrFileName = string.Format("{0}\\{1}", CSDKCoreAuxFuncns.getHSUInstallLocn(), IxbeDor.CSDKStringDefines.VSF_INFO_FILENAME);
			return hStrFileName;
		}

		/// <summary>
		/// Counterpart of sendCallEvent for events tied to a device change. It handles only
		/// EvtInCallAcceptedOnOffhook, EvtCallOnHold and EvtHeldCallResumed, and uses the same
		/// argument checks, socket lock and false-on-failure rules.
		/// </summary>
		public static bool sendCallEventForDevChange(string f_hStrCallEvent, string f_hStrSFID, string f_hStrCallID, bool f_boIsConfCall, string f_hStrConfID, List<CVSFInfo> f_hlstRegisteredSF, ref string f_hStrMessage, CHeadsetInfo f_hHeadset)
		{
			BravaRio.CEvtInCallAcceptedOnOffhook cEvtInCallAcceptedOnOffhook = null;
			BravaRio.CEvtCallOnHold cEvtCallOnHold = null;
			BravaRio.CEvtHeldCallResumed cEvtHeldCallResumed = null;
			Socket socket = null;
			byte[] arMessage = null;
			bool result;
			checked
			{
				if (string.IsNullOrEmpty(f_hStrCallEvent) || string.IsNullOrEmpty(f_hStrSFID))
				{
					result = false;
				}
				else
				{
					if (string.IsNullOrEmpty(f_hStrCallID) && string.IsNullOrEmpty(f_hStrConfID))
					{
						result = false;
					}
					else
					{
						if (null == f_hlstRegisteredSF)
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
									if (0 == f_hStrCallEvent.CompareTo("EvtInCallAcceptedOnOffhook"))
									{
										cEvtInCallAcceptedOnOffhook = new BravaRio.CEvtInCallAcceptedOnOffhook();
										cEvtInCallAcceptedOnOffhook.setSoftphoneID(f_hStrSFID);
										cEvtInCallAcceptedOnOffhook.setCallID(f_hStrCallID);
										// Only this event reads the headset. A null headset throws
										// here, and the catch below turns that into false.
										cEvtInCallAcceptedOnOffhook.setHeadsetPath(f_hHeadset.m_hStrUSBHSPath);
										arMessage = cEvtInCallAcceptedOnOffhook.getMessageString();
									}
									else
									{
										if (0 == f_hStrCallEvent.CompareTo("EvtCallOnHold"))
										{
											// Unlike the hold event in sendCallEvent, this one
											// carries no headset path.
											cEvtCallOnHold = new BravaRio.CEvtCallOnHold();
											cEvtCallOnHold.setSoftphoneID(f_hStrSFID);
											cEvtCallOnHold.setCallID(f_hStrCallID);
											arMessage = cEvtCallOnHold.getMessageString();
										}
										else
										{
											if (0 == f_hStrCallEvent.CompareTo("EvtHeldCallResumed"))
											{
												cEvtHeldCallResumed = new BravaRio.CEvtHeldCallResumed();
												cEvtHeldCallResumed.setSoftphoneID(f_hStrSFID);
												cEvtHeldCallResumed.setCallID(f_hStrCallID);
												arMessage = cEvtHeldCallResumed.getMessageString();
												// The same pause as in sendCallEvent, also taken
												// while the socket lock is held.
												NativeMethods.Sleep(201U);
											}
										}
									}
									socket = softphoneFromID.getClientSocket();
									if (null != socket && socket.Connected && null != arMessage)
									{
										socket.Send(arMessage);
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
		/// Does a single settings read and returns port, logging flag and both headset lists
		/// through the ref parameters. The lists are the store's own list objects.
		/// </summary>
		public static void getAllDataFromPDSFile(ref int f_hPortNumber, ref bool f_boLogSetting, ref List<string> f_hlstVIDSupportedHS, ref List<string> f_hlstAMSupportedHS)
		{
			TalsaZa.CSDKDataManager csdkdataManager = TalsaZa.CSDKDataManager.getInstance();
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
		/// Returns the index of the first call matching both softphone ID and call ID, or -1. A
		/// null list or an empty ID also gives -1.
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
					int nLastIndex = f_hlstCallObj.Count - 1;
					int nIndex = 0;
					while (nIndex <= nLastIndex)
					{
						cvsfcall = f_hlstCallObj[nIndex];
						// The double negation means "CompareTo returned 0". Both IDs must compare
						// equal for the index to be taken.
						if (!(0 != f_hStrSFID.CompareTo(cvsfcall.getSoftphoneID())))
						{
							if (!(0 != f_hStrCallID.CompareTo(cvsfcall.getCallID())))
							{
								result = nIndex;
								break;
							}
						}
						nIndex++;
					}
				}
				return result;
			}
		}

		/// <summary>
		/// Like getCallObjectIndex, but it matches the conference ID, and only calls flagged as
		/// conference calls are considered.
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
					int nLastIndex = f_hlstCallObj.Count - 1;
					int nIndex = 0;
					while (nIndex <= nLastIndex)
					{
						cvsfcall = f_hlstCallObj[nIndex];
						// Non-conference calls are skipped even when their conference ID field
						// happens to match.
						if (cvsfcall.isConferenceCall())
						{
							if (!(0 != f_hStrSFID.CompareTo(cvsfcall.getSoftphoneID())))
							{
								if (!(0 != f_hStrConfCallID.CompareTo(cvsfcall.getConfCallID())))
								{
									result = nIndex;
									break;
								}
							}
						}
						nIndex++;
					}
				}
				return result;
			}
		}

		/// <summary>
		/// Returns the index of the first call whose state equals the given one, or -1. An empty
		/// list gives -1 because the loop bound is -1.
		/// </summary>
		private static int get1stCallOfThisState(List<CVSFCall> f_hlstCallObj, IxbeDor.CallState f_eCallState)
		{
			checked
			{
				int nLastIndex = f_hlstCallObj.Count - 1;
				CVSFCall cvsfcall = null;
				int result = -1;
				int nIndex = 0;
				while (nIndex <= nLastIndex)
				{
					cvsfcall = f_hlstCallObj[nIndex];
					if (cvsfcall.getCallState() == f_eCallState)
					{
						result = nIndex;
						break;
					}
					nIndex++;
				}
				return result;
			}
		}

		/// <summary>
		/// Reads the installed version from the registry path built by joining two key-path
		/// constants. getValueFromRegistry overwrites the "1.0" start value on every path, so the
		/// result is the registry text, an empty string or null.
		/// </summary>
		private static string getCurrentHSUVersion()
		{
			string result = "1.0";
			string hStrKeyPath = string.Format("{0}{1}", IxbeDor.CSDKStringDefines.PELTEZA_REGISTRY_KEY_PATH, IxbeDor.CSDKStringDefines.HSU_CONFIGS_REGISTRY_KEY_PATH);
			CSDKCoreAuxFuncns.getValueFromRegistry(hStrKeyPath, IxbeDor.CSDKStringDefines.HSU_REGISTRY_KEY_CURRENT_VERSION, ref result);
			return result;
		}

		/// <summary>
		/// Reads the minimum supported version. It chooses one of two registry key paths depending
		/// on whether the running executable's path contains a set folder name.
		/// </summary>
		private static string getSupportedHSUVersion()
		{
			string result = "1.0";
			string hStrKeyPath = string.Empty;
			string hStrExecutablePath = Application.ExecutablePath;
			if (hStrExecutablePath.Contains(IxbeDor.CSDKStringDefines.SDK_FOR_VXME_FOLDER_NAME))
			{
				hStrKeyPath = string.Format("{0}{1}", IxbeDor.CSDKStringDefines.REGISTRY_KEY_CISCO_UNI_COMM, IxbeDor.CSDKStringDefines.REGISTRY_KEY_PELTEZA_PLI_FOR_VXME);
			}
			else
			{
				hStrKeyPath = string.Format("{0}{1}", IxbeDor.CSDKStringDefines.PELTEZA_REGISTRY_KEY_PATH, IxbeDor.CSDKStringDefines.SFSDK_CONFIGS_REGISTRY_KEY_PATH);
			}
			CSDKCoreAuxFuncns.getValueFromRegistry(hStrKeyPath, IxbeDor.CSDKStringDefines.SFSDK_REGISTRY_KEY_MIN_HSU_VERSION_SUPPORTED, ref result);
			return result;
		}

		/// <summary>
		/// Reads one value under HKEY_LOCAL_MACHINE into f_hStrValue. It returns true when the key
		/// opened, even if the value is absent, and false when the key is missing or an exception
		/// occurs.
		/// </summary>
		private static bool getValueFromRegistry(string f_hStrRegKeyPath, string f_hStrRegKey, ref string f_hStrValue)
		{
			RegistryKey hLocalMachine = null;
			RegistryKey hSubKey = null;
			// The out value is cleared at the start, so any default the caller put there is lost
			// on every path.
			f_hStrValue = string.Empty;
			bool result = true;
			string hStrValue = null;
			object hValue = null;
			try
			{
				hStrValue = "";
				hLocalMachine = Registry.LocalMachine;
				hSubKey = hLocalMachine.OpenSubKey(f_hStrRegKeyPath);
				if (null != hSubKey)
				{
					hValue = hSubKey.GetValue(f_hStrRegKey);
					// A missing value makes GetValue return null, so the out value becomes null. A
					// value that is not a string throws here and is handled by the catch.
					hStrValue = (string)hValue;
					f_hStrValue = hStrValue;
				}
				else
				{
					result = false;
				}
			}
			catch (Exception hException)
			{
				// On failure the exception's message text, not an empty string, is left in the out
				// value.
				f_hStrValue = hException.Message;
				result = false;
			}
			finally
			{
				if (null != hSubKey)
				{
					hSubKey.Close();
				}
				if (null != hLocalMachine)
				{
					hLocalMachine.Close();
				}
			}
			return result;
		}

		/// <summary>
		/// Orders two version strings, treating an empty string as lower than any non-empty one and
		/// two empty strings as equal. Otherwise it parses both with System.Version.
		/// </summary>
		private static int compareVersions(string f_hStrVersion1, string f_hStrVersion2)
		{
			Version hVersion1 = null;
			Version hVersion2 = null;
			checked
			{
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
					hVersion1 = new Version(f_hStrVersion1);
					hVersion2 = new Version(f_hStrVersion2);
					// Version compares component by component as numbers. "1.2" against "1.10"
					// gives -1 because 2 < 10, and "1.0" against "1.0.0" also gives -1, because an
					// absent build part counts as lower than 0.
					result = hVersion1.CompareTo(hVersion2);
				}
				return result;
			}
		}

		/// <summary>
		/// Returns "&lt;local app data&gt;\&lt;organization folder&gt;\&lt;install folder&gt;\"
		/// with a trailing backslash, creating the folder when it is missing.
		/// </summary>
		private static string getHSUInstallLocn()
		{
			string hStrInstallFolder = string.Format("{0}\\{1}\\{2}\\", Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), TortaDex.CPeltezaStrings.ORGANIZATION_FOLDER_NAME, IxbeDor.CSDKStringDefines.SDK_CORE_INSTALL_FOLDER_NAME);
			checked
			{
				if (!Directory.Exists(hStrInstallFolder))
				{
					Directory.CreateDirectory(hStrInstallFolder);
				}
				return hStrInstallFolder;
			}
		}

		/// <summary>
		/// Searches every element with the softphone node tag and returns the first one whose ID
		/// attribute equals the given ID as text, or null. Nodes without attributes, or without the
		/// ID attribute, are skipped.
		/// </summary>
		private static XmlNode isSFInfoAdded(XmlDocument f_hXmlDocument, int f_nNewSFID)
		{
			string hStrNodeName = IxbeDor.CSDKPDSStrings.VSFINFO_SF_NODE;
			XmlNodeList elementsByTagName = f_hXmlDocument.GetElementsByTagName(hStrNodeName);
			XmlNode xmlNode = null;
			string hStrAttributeName = null;
			XmlAttributeCollection xmlAttributeCollection = null;
			XmlAttribute xmlAttribute = null;
			XmlNode result = null;
			checked
			{
				if (null != elementsByTagName)
				{
					IEnumerator enumerator = elementsByTagName.GetEnumerator();
					try
					{
						while (enumerator.MoveNext())
						{
							xmlNode = (XmlNode)enumerator.Current;
							hStrAttributeName = IxbeDor.CSDKPDSStrings.VSFINFO_SFID_ATTRIBUTE;
							xmlAttributeCollection = xmlNode.Attributes;
							if (xmlAttributeCollection.Count > 0)
							{
								xmlAttribute = xmlNode.Attributes[hStrAttributeName];
								if (null == xmlAttribute)
								{
									continue;
								}
								// The match is on the exact text of int.ToString. ID 7 matches an
								// attribute value of "7" but not "07" or " 7".
								if (xmlAttribute.Value == f_nNewSFID.ToString())
								{
									result = xmlNode;
									break;
								}
							}
						}
					}
					finally
					{
						// The enumerator is disposed when it implements IDisposable, even if the
						// loop exits early through break.
						IDisposable disposable = enumerator as IDisposable;
						if (disposable != null)
						{
							disposable.Dispose();
						}
					}
				}
				return result;
			}
		}

		private static void sendAcknowledge(Socket f_hSocket, string f_hStrMessageType, XmlDefines.XMLMessageType f_eMessageType, CParsedMessageBundle f_hMsgObject, string f_hStrSFID, IxbeDor.ReturnCode f_nReturnCode, ref string f_hStrMessage)
		{
		}

		/// <summary>
		/// Writes a new info file holding only the XML declaration and an empty root element, UTF-8
		/// encoded and indented by four spaces.
		/// </summary>
		private static void createDefaultVSFInfoFile()
		{
			string hStrFileName = CSDKCoreAuxFuncns.getVSFInfoFileName();
			// XmlTextWriter creates the file, replacing any existing file at that path, so calling
			// this method discards all stored softphone entries.
			XmlTextWriter xmlTextWriter = new XmlTextWriter(hStrFileName, Encoding.UTF8);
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
